/*
 * Turns a stored herbicide group into the version 1 sync object sent out for a revision.
 * GetSyncObject loads the row the revision names, and ToSyncObject copies its fields. Name and
 * sort order are left out when either the group or the revision is deleted.
 */
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using System;
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("herbicidegroups")]

    public class HerbicideGroup_Sync : IObj_Sync
    {
        #region CR-V1 Routines
        public HerbicideGroup_Sync()
        {
            ObjectName = "herbicidegroup";
            ObjectNamePlural = "herbicidegroups";
            LatestVersion = 1;

        }
        protected override object GetSyncObject(Revision revision)
        {
            var herbicidegroup = new HerbicideGroup(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row is found, so it is set back to keep the revision's ID
            // in the outgoing object.
            herbicidegroup.HerbicideGroupID = revision.RowID;

            return ToSyncObject(herbicidegroup, revision);
        }
        public object ToSyncObject(HerbicideGroup herbicidegroup, Revision revision)
        {


            object syncobject = null;

            try
            {
                CropRecordsPCL.Sync.Obj_HerbicideGroup_V1 obj = new CropRecordsPCL.Sync.Obj_HerbicideGroup_V1();
                obj.HerbicideGroupID = herbicidegroup.HerbicideGroupID;
                if (!herbicidegroup.Deleted && !revision.Deleted)
                {
                    obj.HerbicideGroupName = herbicidegroup.HerbicideGroupName;
                    // The sort order travels as text, and the V1 factory parses it back with
                    // Int64.TryParse.
                    obj.SortOrder = herbicidegroup.SortOrder.ToString();

                }


                syncobject = obj;

            }
            catch
            {

            }

            // Returns null if building the object threw, since the catch leaves syncobject unset.
            return syncobject;
        }

        #endregion
    }
}
