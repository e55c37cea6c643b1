using System;
using System.Collections.Generic;
using CropRecordsPCL;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    [SRDISingleton] //IMPORTANT-Dependency Attribute
    class Obj_CropStage_V1_Factory
    {
        //Deserialize
        //Create or edit row object

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        { 
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_CropStage_V1 obj = JsonConvert.DeserializeObject<Obj_CropStage_V1>(revision.ObjectData);
            CropStage newitem = new CropStage(revision.DBInfo, obj.CropStageID);//IMPORTANT - Make sure object name is correct (this is same in the V2 and FASTv1 versions).
            newitem.CropStageID = obj.CropStageID;
            if (revision.Deleted == false)
            {
                newitem.Stage = obj.Stage;
                long sortOrder = 0;
                // A missing or unparsable sort order leaves 0, because TryParse sets its output to
                // 0 on failure.
                long.TryParse(obj.SortOrder, out sortOrder);
                newitem.SortOrder = sortOrder;
                newitem.SortOrder = sortOrder;
                newitem.Obsolete = obj.Obsolete;
            }
            newitem.Deleted = revision.Deleted;
            Revision dbrev = revision.ToDatabaseRevision(obj.CropStageID, newitem);
            newitem.Save(dbrev);

            return result;
        }

        /// <summary>
        /// This queues the row and its revision for a bulk insert, row first. Nothing is written
        /// here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_CropStage_V1 obj = JsonConvert.DeserializeObject<Obj_CropStage_V1>(revision.ObjectData);
            CropStage_FastUpdate newitem = new CropStage_FastUpdate();//IMPORTANT - Need to make sure object is CORRECT for what the revision table type
            newitem.CropStageID = obj.CropStageID;
            if (revision.Deleted == false)
            {
                newitem.Stage = obj.Stage;
                long sortOrder = 0;
                long.TryParse(obj.SortOrder, out sortOrder);
                newitem.SortOrder = sortOrder;
                newitem.SortOrder = sortOrder;
                newitem.Obsolete = obj.Obsolete;
            }
            newitem.Deleted = revision.Deleted;
            Revision_FastUpdate dbrev = revision.ToDatabaseRevisionFast(obj.CropStageID, newitem.TableName);
            FastUpdates.Add(newitem);
            FastUpdates.Add(dbrev);

            return result;
        }
    }
}//namespace CropRecordsClientDB
