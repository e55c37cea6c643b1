/*
 * Applies received sync revisions for variable-rate map report file records to the local database.
 * The registered outer factory hands every revision to the V1 factory without looking at
 * ObjectVersion, so every payload is parsed with the V1 shape. The V1 factory deserializes
 * revision.ObjectData and then takes one of two paths. It either saves the row at once with a
 * matching Revision, or appends a fast-update row and its revision record to the caller's list for
 * later writing. Errors are caught, logged and returned in ProcessRevisionResult instead of being
 * thrown.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("variableratemapreportfile")]
    [SRDISingleton]
    internal class Obj_VariableRateMapReportFile_Factory : IObj_Factory
    {
        Obj_VariableRateMapReportFile_V1_Factory _obj_VariableRateMapReportFile_V1_Factory;

        public Obj_VariableRateMapReportFile_Factory(
            Obj_VariableRateMapReportFile_V1_Factory obj_VariableRateMapReportFile_V1_Factory)
        {
            this._obj_VariableRateMapReportFile_V1_Factory = obj_VariableRateMapReportFile_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every revision goes to V1 whatever its ObjectVersion. The list is passed on so the
            // V1 handler appends to the same list the caller holds.
            return this._obj_VariableRateMapReportFile_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_VariableRateMapReportFile_V1_Factory
    {
        readonly ILogger<Obj_VariableRateMapReportFile_V1_Factory> log;

        public Obj_VariableRateMapReportFile_V1_Factory(ILogger<Obj_VariableRateMapReportFile_V1_Factory> logger)
        {
            log = logger;
        }

        /// <summary>
        /// Immediate-save path: the row object is filled, a Revision is built from it, and Save is
        /// given that Revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                var vratReportFile = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportFile_V1>(revision.ObjectData);

                VariableRateMapReportFile vrmrf = new VariableRateMapReportFile(revision.DBInfo, vratReportFile.VariableRateMapReportFileID);
                vrmrf.VariableRateMapReportFileID = vratReportFile.VariableRateMapReportFileID;

                // A delete revision sets only the ID and the Deleted flag, so a delete payload
                // needs no data fields.
                if (!revision.Deleted)
                {
                    vrmrf.VariableRateMapReportID = vratReportFile.VariableRateMapReportID;
                    vrmrf.FileReferenceID = vratReportFile.FileReferenceID;
                }
                vrmrf.Deleted = revision.Deleted;

                Revision rev = revision.ToDatabaseRevision(vratReportFile.VariableRateMapReportFileID, vrmrf);
                vrmrf.Save(rev);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // Malformed JSON ends here, and so does a payload that deserializes to null, which
                // fails on the ID read. Nothing is rethrown, so callers must check Success.
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                log.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Deferred path: nothing is written to the database here. The row and then its revision
        /// record are appended, in that order, for the caller to apply.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            // result.Success is set to true once the updates are queued.
            try
            {
                var vratReportFile = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_VariableRateMapReportFile_V1>(revision.ObjectData);

                VariableRateMapReportFile_FastUpdate vrmrf = new VariableRateMapReportFile_FastUpdate();
                vrmrf.VariableRateMapReportFileID = vratReportFile.VariableRateMapReportFileID;

                if (!revision.Deleted)
                {
                    vrmrf.VariableRateMapReportID = vratReportFile.VariableRateMapReportID;
                    vrmrf.FileReferenceID = vratReportFile.FileReferenceID;
                }
                vrmrf.Deleted = revision.Deleted;

                // The revision record takes its table name from the fast-update row, so both
                // queued entries point at the same table and ID.
                Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(vratReportFile.VariableRateMapReportFileID, vrmrf.TableName);

                // An exception before this point leaves the list untouched. A delete revision
                // queues a row carrying only the ID and Deleted = true.
                FastUpdates.Add(vrmrf);
FastUpdates.Add(rev);

                result.Success = true;
}
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_VariableRateMapReportFile_V1_Factory.ProcessRevision Failed: " + ex.ToString();
                log.LogError(ex.ToString());
            }

            return result;
        }
    }
}
