/*
 * Turns a received revision's JSON into a fertilizer applicator type write. The first overload
 * loads any existing row, overwrites its fields and saves it at once with a revision built from
 * the incoming one. The second overload fills a FastUpdate object and appends it and its revision
 * to the caller's list, to be written by the caller.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_FertilizerApplicatorType_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();

            //id
            CropRecordsPCL.Sync.Obj_FertilizerApplicatorType_V1 syncVersion = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizerApplicatorType_V1>(revision.ObjectData);

            // Load clears the ID when no row exists, so the ID is set again before saving; Save
            // then inserts a row with that ID.
            FertilizerApplicatorType newObject = new FertilizerApplicatorType(revision.DBInfo, syncVersion.FertilizerApplicatorTypeID);
            newObject.FertilizerApplicatorTypeID = syncVersion.FertilizerApplicatorTypeID;
            newObject.ApplicatorType = syncVersion.ApplicatorType;
            newObject.Obsolete = syncVersion.Obsolete;

            // The deleted flag comes from the revision, not from the JSON.
            newObject.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(syncVersion.FertilizerApplicatorTypeID, newObject);

            // Save(rev) keeps SaveObject from adding another revision.
            newObject.Save(rev);

            return retVal;
        }
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retVal = new ProcessRevisionResult();

            //id
            CropRecordsPCL.Sync.Obj_FertilizerApplicatorType_V1 syncVersion = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_FertilizerApplicatorType_V1>(revision.ObjectData);

            FertilizerApplicatorType_FastUpdate newObject = new FertilizerApplicatorType_FastUpdate();
            newObject.FertilizerApplicatorTypeID = syncVersion.FertilizerApplicatorTypeID;
            newObject.ApplicatorType = syncVersion.ApplicatorType;
            newObject.Obsolete = syncVersion.Obsolete;

            newObject.Deleted = revision.Deleted;
            Revision_FastUpdate newRevision = revision.ToDatabaseRevisionFast(syncVersion.FertilizerApplicatorTypeID, newObject.TableName);

            // The row is added before its revision; nothing is written to the database here.
            FastUpdates.Add(newObject);
            FastUpdates.Add(newRevision);
            return retVal;
        }
    }
}
