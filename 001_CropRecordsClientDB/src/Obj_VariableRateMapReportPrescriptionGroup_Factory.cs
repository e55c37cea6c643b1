/*
 * Applies received sync revisions for variable-rate map report prescription group records, each
 * holding a report ID and a file name. The registered factory forwards every revision to the V1
 * factory. The V1 factory deserializes revision.ObjectData and either saves the row immediately
 * with a matching Revision, or appends the row and its revision record to the caller's list. No
 * logger is used, so failures surface only through the returned ErrorMessage.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratemapreportprescriptiongroup")]
    [SRDISingleton]
    internal class Obj_VariableRateMapReportPrescriptionGroup_Factory : IObj_Factory
    {
        Obj_VariableRateMapReportPrescriptionGroup_V1_Factory _obj_VariableRateMapReportPrescriptionGroup_V1_Factory;

        public Obj_VariableRateMapReportPrescriptionGroup_Factory(
            Obj_VariableRateMapReportPrescriptionGroup_V1_Factory obj_VariableRateMapReportPrescriptionGroup_V1_Factory)
        {
            this._obj_VariableRateMapReportPrescriptionGroup_V1_Factory = obj_VariableRateMapReportPrescriptionGroup_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every revision is handled as V1, whatever its ObjectVersion.
            return this._obj_VariableRateMapReportPrescriptionGroup_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    /// <summary>
    /// Takes no constructor dependencies, so exceptions are reported only in the returned result.
    /// </summary>
    [SRDISingleton]
    internal class Obj_VariableRateMapReportPrescriptionGroup_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var vratReportPrescriptionGroup = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescriptionGroup_V1>(revision.ObjectData);

                // Here the ID is passed only to the constructor and is not assigned again
                // afterwards, as it is in the fast path.
                VariableRateMapReportPrescriptionGroup vrmrpg = new VariableRateMapReportPrescriptionGroup(revision.DBInfo, vratReportPrescriptionGroup.VariableRateMapReportPrescriptionGroupID);

                // Delete revisions leave the report ID and Filename unset and only flag the row
                // deleted.
                if (!revision.Deleted)
                {
                    vrmrpg.VariableRateMapReportID = vratReportPrescriptionGroup.VariableRateMapReportID;
                    vrmrpg.Filename = vratReportPrescriptionGroup.Filename;
                }
                vrmrpg.Deleted = revision.Deleted;

                // Save receives the Revision built from this same row and ID.
                Revision rev = revision.ToDatabaseRevision(vratReportPrescriptionGroup.VariableRateMapReportPrescriptionGroupID, vrmrpg);
                vrmrpg.Save(rev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The failure is not logged anywhere, so the caller must read ErrorMessage to
                // learn why it happened.
                result.ErrorMessage = "Obj_VariableRateMapReportPrescriptionGroup_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
        /// <summary>
        /// Deferred path: appends the row and then its revision record, and writes nothing to the
        /// database itself.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                var vratReportPrescriptionGroup = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportPrescriptionGroup_V1>(revision.ObjectData);

                VariableRateMapReportPrescriptionGroup_FastUpdate vrmrpg = new VariableRateMapReportPrescriptionGroup_FastUpdate();
                // The fast-update row starts empty, so its ID is copied here explicitly.
                vrmrpg.VariableRateMapReportPrescriptionGroupID = vratReportPrescriptionGroup.VariableRateMapReportPrescriptionGroupID;

                if (!revision.Deleted)
                {
                    vrmrpg.VariableRateMapReportID = vratReportPrescriptionGroup.VariableRateMapReportID;
                    vrmrpg.Filename = vratReportPrescriptionGroup.Filename;
                }
                vrmrpg.Deleted = revision.Deleted;

                // The table name comes from the row, so the revision record matches the queued
                // row.
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(vratReportPrescriptionGroup.VariableRateMapReportPrescriptionGroupID, vrmrpg.TableName);

                // The order is row, then revision. An exception before this line leaves the list
                // unchanged.
                FastUpdates.Add(vrmrpg);
FastUpdates.Add(rev);

result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReportPrescriptionGroup_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
