/*
 * Builds the version 1 outgoing sync object for a part category. It loads the row by the
 * revision's ID and copies the row's fields unless the row or the revision is deleted, in which
 * case only the ID is sent.
 */
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("partcategories")]
    public class PartCategory_Sync : IObj_Sync
    {
        public PartCategory_Sync()
        {
            ObjectName = "partcategory";
            ObjectNamePlural = "partcategories";
            LatestVersion = 1;
        }

        /// <summary>
        /// Sets the ID from the revision after loading, so the outgoing object carries that ID
        /// whatever the load left in place.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            PartCategory t = new PartCategory(revision.DBInfo, revision.RowID);
            t.PartCategoryID = revision.RowID;
            return ToSyncObject(t, revision);
        }

        public object ToSyncObject(PartCategory partcategory, Revision revision)
        {
            object o = null;

            try
            {
                CropRecordsPCL.Sync.Obj_PartCategory_V1 obj = new CropRecordsPCL.Sync.Obj_PartCategory_V1();
                obj.PartCategoryID = partcategory.PartCategoryID;

                if ((partcategory.Deleted == false) && (revision.Deleted == false))
                {
                    obj.Category = partcategory.Category;
                    obj.Obsolete = partcategory.Obsolete;
                    // SortOrder is sent as text through ToString.
                    obj.SortOrder = partcategory.SortOrder.ToString();
                }

                o = obj;
            }
            catch { }

            return o;
        }
    }

}
