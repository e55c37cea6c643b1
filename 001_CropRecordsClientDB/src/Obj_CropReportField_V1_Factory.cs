/*
 * Turns one received version 1 crop report field revision into two queued writes. The revision's
 * ObjectData JSON is deserialized, its values are copied onto a new CropReportField_FastUpdate,
 * and that row, followed by its revision record, is appended to the caller's FastUpdates list. The
 * caller writes the list later. Any exception, including a null object from deserializing, becomes
 * a failed ProcessRevisionResult carrying the exception text instead of propagating.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "cropreportfield" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CropReportField_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_CropReportField_V1>(revision.ObjectData);
                // The row starts empty rather than loaded from the database, so on a delete only
                // the id and the Deleted flag are set.
                var row = new CropReportField_FastUpdate();
                row.CropReportFieldID = syncObject.CropReportFieldID;
                if (!revision.Deleted)
                {
                    row.CropReportID = syncObject.CropReportID;
                    row.FieldID = syncObject.FieldID;
                    row.Notes = syncObject.Notes;
                    row.RecroppingRestrictions = syncObject.RecroppingRestrictions;
                    row.Annuals = syncObject.Annuals;
                    row.WinterAnnualsPerennials = syncObject.WinterAnnualsPerennials;
                }
                row.Deleted = revision.Deleted;

                // The row is queued before its revision record, so if ToDatabaseRevisionFast
                // throws, the row stays in FastUpdates while the result reports failure.
                FastUpdates.Add(row);
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.CropReportFieldID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CropReportField_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
