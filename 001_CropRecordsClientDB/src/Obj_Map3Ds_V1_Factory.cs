/*
 * Turns one received version 1 3D map revision into a queued Map3Ds_FastUpdate row and revision
 * record. ObjectData is deserialized as Obj_Map3D_V1 and its fields are copied onto a fresh row.
 * The row, then its revision record, are appended to the caller's FastUpdates list for a later
 * batched write. Any exception is returned as a failed result with the exception text.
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
    /// Applies received version 1 "map3d" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_Map3Ds_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_Map3D_V1>(revision.ObjectData);
                // This is the same row type the version 2 factory fills. The fields only version 2
                // sends, such as Direction, the legend references and the fourth map slot, are
                // never set here and keep the new row's starting values.
                var row = new Map3Ds_FastUpdate();
                row.Map3DID = syncObject.Map3DID;
                if (!revision.Deleted)
                {
                    row.FieldID = syncObject.FieldID;
                    row.FarmContactID = syncObject.FarmContactID;
                    row.FileReferenceID1 = syncObject.FileReferenceID1;
                    row.FileReferenceID2 = syncObject.FileReferenceID2;
                    row.FileReferenceID3 = syncObject.FileReferenceID3;
                    row.CropPlantingID = syncObject.CropPlantingID;
                    row.Notes = syncObject.Notes;
                    row.MapCaption1 = syncObject.MapCaption1;
                    row.MapCaption2 = syncObject.MapCaption2;
                    row.MapCaption3 = syncObject.MapCaption3;
                    row.MapType1 = syncObject.MapType1;
                    row.MapType2 = syncObject.MapType2;
                    row.MapType3 = syncObject.MapType3;
                    row.DateCreatedTicks = syncObject.DateCreatedTicks;
                    row.Complete = syncObject.Complete;
                }
                row.Deleted = revision.Deleted;

                // A throw from ToDatabaseRevisionFast after this Add leaves the row queued without
                // its revision record while the result reports failure.
                FastUpdates.Add(row);
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.Map3DID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_Map3Ds_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
