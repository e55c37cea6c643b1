/*
 * Turns a received weed stage revision, whose ObjectData holds JSON for Obj_WeedStage_V1, into
 * local data in one of two ways. The first overload loads any existing WeedStage row, copies the
 * received fields onto it and saves it at once. The second builds a WeedStage_FastUpdate and
 * appends it to a list, followed by its revision record, for the caller to write later. In both
 * paths a deleted revision carries over only the ID and the Deleted flag, and the returned result
 * is a fresh ProcessRevisionResult with nothing set.
 */
using CropRecordsPCL.Sync;
using CropRecordsClientDB;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using CropRecordsPCL;
namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_WeedStage_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();
            var syncObj = JsonConvert.DeserializeObject<Obj_WeedStage_V1>(revision.ObjectData);
            // Loading by ID first means a deleted revision keeps the stored weed, stage and sort
            // order and changes only Deleted.
            var weedstage = new CropRecordsClientDB.WeedStage(revision.DBInfo, syncObj.WeedStageID);
            weedstage.WeedStageID = syncObj.WeedStageID;
            if (!revision.Deleted)
            {
                 

                weedstage.WeedID=syncObj.WeedID;
                weedstage.Stage = syncObj.Stage;
                long sortOrder = 0;
                // SortOrder travels as text. If it is null or not a whole number, TryParse sets
                // sortOrder to 0. For example, "638000" gives 638000 and "abc" gives 0.
                Int64.TryParse(syncObj.SortOrder, out sortOrder);
                weedstage.SortOrder = sortOrder;
 
                weedstage.SortOrder= sortOrder;
                weedstage.Obsolete= syncObj.Obsolete;
                 
 
            }
            weedstage.Deleted = revision.Deleted;
            Revision dev_rev = revision.ToDatabaseRevision(syncObj.WeedStageID, weedstage);
            // Save(Revision) goes through SaveObject(false), so applying a received revision does
            // not record a new local revision.
            weedstage.Save(dev_rev);
               
            return returnValue;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();
            var syncObj = JsonConvert.DeserializeObject<Obj_WeedStage_V1>(revision.ObjectData);
            var weedstage = new CropRecordsClientDB.WeedStage_FastUpdate();
            weedstage.WeedStageID = syncObj.WeedStageID;
            if (!revision.Deleted)
            {
              
                weedstage.WeedID = syncObj.WeedID;
                weedstage.Stage = syncObj.Stage;
                long sortOrder = 0;
                // Same parsing as the direct path: text that is unparseable or missing becomes a
                // sort order of 0.
                Int64.TryParse(syncObj.SortOrder, out sortOrder);
                weedstage.SortOrder = sortOrder;

                weedstage.SortOrder = sortOrder;
                weedstage.Obsolete = syncObj.Obsolete;


            }
            weedstage.Deleted = revision.Deleted;
            Revision_FastUpdate dev_rev = revision.ToDatabaseRevisionFast(syncObj.WeedStageID, weedstage.TableName);
            // The row is queued before its revision record, and the pair stays adjacent in the
            // caller's list.
            FastUpdates.Add(weedstage);
            FastUpdates.Add(dev_rev);
 

            return returnValue;
        }
    }
}
