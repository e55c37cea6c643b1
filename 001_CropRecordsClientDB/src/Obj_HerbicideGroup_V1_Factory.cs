/*
 * Applies a received version 1 herbicide group revision in one of two ways. Directly, it loads the
 * group and saves it with Save(Revision). Otherwise, it queues a HerbicideGroup_FastUpdate and its
 * revision record into FastUpdates. In both, name and sort order are taken from the JSON only when
 * the revision is not deleted.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton()]
    class Obj_HerbicideGroup_V1_Factory
    {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser)
        {

            ProcessRevisionResult Result = new ProcessRevisionResult();

            // Convert into a Crop Records C# Object
            CropRecordsPCL.Sync.Obj_HerbicideGroup_V1 obj_HerbicideGroup = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_HerbicideGroup_V1>(revision.ObjectData);

            HerbicideGroup hhh = new HerbicideGroup(revision.DBInfo, obj_HerbicideGroup.HerbicideGroupID);

            // Set again because the constructor's Load clears the ID when no row exists yet; with
            // the ID restored, the save below inserts the row under the ID that was sent.
            hhh.HerbicideGroupID = obj_HerbicideGroup.HerbicideGroupID;

            if (!revision.Deleted)
            {
                Int64 NewSortOrder = 0;
                // A failed parse leaves NewSortOrder at 0, so a sort order of "abc" is saved as 0.
                Int64.TryParse(obj_HerbicideGroup.SortOrder, out NewSortOrder);

                hhh.HerbicideGroupName = obj_HerbicideGroup.HerbicideGroupName;
                hhh.SortOrder = NewSortOrder;
            }

            hhh.Deleted = revision.Deleted;

            // save to database

            Revision newrevision = revision.ToDatabaseRevision(obj_HerbicideGroup.HerbicideGroupID, hhh);

            // Save(Revision) skips NewRevision and raises Update or Create, depending on whether
            // the row already existed.
            hhh.Save(newrevision);



            return Result;
        }


        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult Result = new ProcessRevisionResult();

            // Convert into a Crop Records C# Object
            CropRecordsPCL.Sync.Obj_HerbicideGroup_V1 obj_HerbicideGroup = Newtonsoft.Json.JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_HerbicideGroup_V1>(revision.ObjectData);

            HerbicideGroup_FastUpdate hhh = new HerbicideGroup_FastUpdate();

            hhh.HerbicideGroupID = obj_HerbicideGroup.HerbicideGroupID;

            // For a deleted revision, the fast row keeps its defaults, an empty name and the
            // current UTC ticks, and INSERT OR REPLACE writes those over the stored values.
            if (!revision.Deleted)
            {
                hhh.HerbicideGroupName = obj_HerbicideGroup.HerbicideGroupName;

                Int64 NewSortOrder = 0;
                Int64.TryParse(obj_HerbicideGroup.SortOrder, out NewSortOrder);
                hhh.SortOrder = NewSortOrder;
            }
            hhh.Deleted = revision.Deleted;

            // save to database
            Revision_FastUpdate newrevision = revision.ToDatabaseRevisionFast(obj_HerbicideGroup.HerbicideGroupID, hhh.TableName);


            // The row goes in before its revision record, the same order the additive factory
            // uses.
            FastUpdates.Add(hhh);
            FastUpdates.Add(newrevision);

            return Result;
        }

    }
}
