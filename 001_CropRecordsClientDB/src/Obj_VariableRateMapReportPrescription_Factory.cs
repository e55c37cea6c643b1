/*
 * Applies received sync revisions for variable-rate map report prescription records. Each record
 * links a report to a prescription with a sort order and a block of prescription data. The
 * registered factory picks a handler by ObjectVersion: version 1 goes to the V1 factory here, and
 * every other value goes to the V2 factory. The V1 factory deserializes revision.ObjectData and
 * either saves the row at once with a matching Revision, or appends the row and its revision
 * record to the caller's list. The payload's prescription data version and JSON land in the row's
 * SoilAnalysisVersion and SoilAnalysisJSON fields.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratemapreportprescription")]
    [SRDISingleton]
    internal class Obj_VariableRateMapReportPrescription_Factory : IObj_Factory
    {
        Obj_VariableRateMapReportPrescription_V1_Factory _obj_VariableRateMapReportPrescription_V1_Factory;
        /// <summary>
        /// Handles every ObjectVersion other than 1.
        /// </summary>
        Obj_VariableRateMapReportPrescription_V2_Factory _obj_VariableRateMapReportPrescription_V2_Factory;

        public Obj_VariableRateMapReportPrescription_Factory(
            Obj_VariableRateMapReportPrescription_V1_Factory obj_VariableRateMapReportPrescription_V1_Factory,
            Obj_VariableRateMapReportPrescription_V2_Factory obj_VariableRateMapReportPrescription_V2_Factory)
        {
            this._obj_VariableRateMapReportPrescription_V1_Factory = obj_VariableRateMapReportPrescription_V1_Factory;
            this._obj_VariableRateMapReportPrescription_V2_Factory = obj_VariableRateMapReportPrescription_V2_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only an exact 1 selects V1. Values of 0, 2 or anything higher all go to V2.
            if (revision.ObjectVersion == 1)
            {
                return this._obj_VariableRateMapReportPrescription_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return this._obj_VariableRateMapReportPrescription_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    [SRDISingleton]
    internal class Obj_VariableRateMapReportPrescription_V1_Factory
    {
        readonly ILogger<Obj_VariableRateMapReportPrescription_V1_Factory> log;

        public Obj_VariableRateMapReportPrescription_V1_Factory(ILogger<Obj_VariableRateMapReportPrescription_V1_Factory> logger)
        {
            log = logger;
        }

        /// <summary>
        /// Immediate-save path: builds the row, derives a Revision from it, and passes that
        /// Revision to Save.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                // The payload is parsed with the V1 shape. Its data field names differ from the
                // row's, as mapped below.
                var vratReportPrescription = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescription_V1>(revision.ObjectData);

                VariableRateMapReportPrescription vrmrp = new VariableRateMapReportPrescription(revision.DBInfo, vratReportPrescription.VariableRateMapReportPrescriptionID);
                vrmrp.VariableRateMapReportPrescriptionID = vratReportPrescription.VariableRateMapReportPrescriptionID;

                // Delete revisions carry only the ID and the Deleted flag. The report,
                // prescription, sort order and data are not copied.
                if (!revision.Deleted)
                {
                    vrmrp.VariableRateMapReportID = vratReportPrescription.VariableRateMapReportID;
                    vrmrp.VariableRatePrescriptionID = vratReportPrescription.VariableRatePrescriptionID;
                    vrmrp.SortOrder = vratReportPrescription.SortOrder;
                    // The payload's PrescriptionData values are stored in the row's SoilAnalysis
                    // fields. The fast path repeats this mapping, so a change here needs the same
                    // change there.
                    vrmrp.SoilAnalysisVersion = vratReportPrescription.PrescriptionDataVersion;
                    vrmrp.SoilAnalysisJSON = vratReportPrescription.PrescriptionDataJSON;
                }
                vrmrp.Deleted = revision.Deleted;

                Revision rev = revision.ToDatabaseRevision(vratReportPrescription.VariableRateMapReportPrescriptionID, vrmrp);
                vrmrp.Save(rev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The exception text, including the stack trace, is both returned and logged.
                // Nothing is rethrown.
                result.ErrorMessage = "Obj_VariableRateMapReportPrescription_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                log.LogError(ex.ToString());
            }

            return result;
        }
        /// <summary>
        /// Queues the row and then its revision record. Success is set once both have been
        /// queued.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var vratReportPrescription = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescription_V1>(revision.ObjectData);

                // The fast-update row starts empty, so the ID is copied explicitly.
                VariableRateMapReportPrescription_FastUpdate vrmrp = new VariableRateMapReportPrescription_FastUpdate();
                vrmrp.VariableRateMapReportPrescriptionID = vratReportPrescription.VariableRateMapReportPrescriptionID;

                if (!revision.Deleted)
                {
                    vrmrp.VariableRateMapReportID = vratReportPrescription.VariableRateMapReportID;
                    vrmrp.VariableRatePrescriptionID = vratReportPrescription.VariableRatePrescriptionID;
                    vrmrp.SortOrder = vratReportPrescription.SortOrder;
                    vrmrp.SoilAnalysisVersion = vratReportPrescription.PrescriptionDataVersion;
                    // Uses the same PrescriptionData-to-SoilAnalysis mapping as the immediate
                    // path.
                    vrmrp.SoilAnalysisJSON = vratReportPrescription.PrescriptionDataJSON;
                }
                vrmrp.Deleted = revision.Deleted;

                // The revision record uses the row's TableName, so both queued entries name the
                // same table and ID.
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(vratReportPrescription.VariableRateMapReportPrescriptionID, vrmrp.TableName);

                // Row first, then revision. An exception earlier in the try leaves the list
                // untouched.
                FastUpdates.Add(vrmrp);
FastUpdates.Add(rev);

                result.Success = true;
}
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReportPrescription_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                log.LogError(ex.ToString());
            }

            return result;
        }
    }
}
