using CropRecordsPCL.Sync;
using Attribute_SyncObjectName_Revision = CropRecordsClientDB.Attribute_SyncObjectName_Revision;

namespace CropRecordsClientDB
{
    /// <summary>
    /// This class will implement the methods from the base IObj_Sync class that will convert this object to a
    /// syncobject class used when syncing the database between the client and the sever desktop
    /// </summary>
    [Attribute_SyncObjectName_Revision("taggedpoints")]
    public class TaggedPoint_Sync : IObj_Sync
    {
        public TaggedPoint_Sync()
        {
            ObjectName = "taggedpoint";
            ObjectNamePlural = "taggedpoints";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision) // called from base ToSyncRevision
        {
            var taggedpoint = new TaggedPoint(revision.DBInfo, revision.RowID);
            taggedpoint.TaggedPointID = revision.RowID;
            return ToSyncObject(taggedpoint, revision);
        }


        public object ToSyncObject(TaggedPoint taggedpoint, Revision revision)
        {
            object syncobj = null;
            try
            {
                CropRecordsPCL.Sync.Obj_TaggedPoint_V1 sobj = new Obj_TaggedPoint_V1();
                sobj.TaggedPointID = taggedpoint.TaggedPointID;
                // Deleted points send only their ID; all other fields keep their defaults, so the
                // receiver only needs the ID to apply the delete.
                if (!taggedpoint.Deleted && !revision.Deleted)
                {
                    sobj.ParentObjectID = taggedpoint.ParentObjectID;
                    sobj.ParentObjectType = taggedpoint.ParentObjectType;
                    sobj.Description = taggedpoint.Description;
                    sobj.TaggedPointType = taggedpoint.TaggedPointType;
                    sobj.Latitude = taggedpoint.Latitude;
                    sobj.Longitude = taggedpoint.Longitude;
                    sobj.DateCreatedTicks = taggedpoint.DateCreated.Ticks;
                    sobj.ContactID = taggedpoint.ContactID;
                    sobj.CreatedBy = taggedpoint.CreatedBy;
                }
                syncobj = sobj;
            }
            catch
            {
                // do nothing because we will return null and it will catch in the main loop
            }

            return syncobj;
        }
    }
}
