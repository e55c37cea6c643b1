/*
 * Applies a received bay map revision by decoding its JSON ObjectData into Obj_BayMap_V1. One
 * overload writes straight to the database through BayMap.Save. The other only queues a
 * BayMaps_FastUpdate row and its Revision_FastUpdate in the caller's list.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    class Obj_BayMaps_V1_Factory
    {
        /// <summary>
        /// Loads the current row first, then overwrites every field with the received values.
        /// BayMapID is set again because Load clears it when the row is missing; Save then inserts
        /// instead of updating.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
            Obj_BayMap_V1 obj = JsonConvert.DeserializeObject<Obj_BayMap_V1>(revision.ObjectData);
            BayMap existing = new BayMap(revision.DBInfo, obj.BayMapID);
            existing.BayMapID = obj.BayMapID;
            existing.FieldID = obj.FieldID;
            existing.FarmContactID = obj.FarmContactID;
            existing.FileReferenceID1 = obj.FileReferenceID1;
            existing.FileReferenceID2 = obj.FileReferenceID2;
            existing.FileReferenceID3 = obj.FileReferenceID3;
            existing.CropPlantingID = obj.CropPlantingID;
            existing.Notes = obj.Notes;
            existing.MapCaption1 = obj.MapCaption1;
            existing.MapCaption2 = obj.MapCaption2;
            existing.MapCaption3 = obj.MapCaption3;
            existing.DateCreatedTicks = obj.DateCreatedTicks;
            existing.Complete = obj.Complete;
            // Deleted comes from the revision, not from the object data.
            existing.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(obj.BayMapID, existing);
            // Save with a revision passes AddRevision false, so this write does not call
            // NewRevision.
            existing.Save(rev);
            return retVal;
        }
        /// <summary>
        /// Writes nothing itself; it appends the row and then its revision to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();
            Obj_BayMap_V1 obj = JsonConvert.DeserializeObject<Obj_BayMap_V1>(revision.ObjectData);
            BayMaps_FastUpdate existing = new BayMaps_FastUpdate();
            existing.BayMapID = obj.BayMapID;
            existing.FieldID = obj.FieldID;
            existing.FarmContactID = obj.FarmContactID;
            existing.FileReferenceID1 = obj.FileReferenceID1;
            existing.FileReferenceID2 = obj.FileReferenceID2;
            existing.FileReferenceID3 = obj.FileReferenceID3;
            existing.CropPlantingID = obj.CropPlantingID;
            existing.Notes = obj.Notes;
            existing.MapCaption1 = obj.MapCaption1;
            existing.MapCaption2 = obj.MapCaption2;
            existing.MapCaption3 = obj.MapCaption3;
            existing.DateCreatedTicks = obj.DateCreatedTicks;
            existing.Complete = obj.Complete;
            existing.Deleted = revision.Deleted;
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj.BayMapID, existing.TableName);
            FastUpdates.Add(existing);
            FastUpdates.Add(rev);
            return retVal;
        }
    }
}
