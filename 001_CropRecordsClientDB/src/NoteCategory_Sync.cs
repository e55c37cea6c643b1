/*
 * Turns a locally stored note category into the version-1 sync object for a revision.
 * GetSyncObject loads the category named by the revision's row id and hands it to ToSyncObject.
 * ToSyncObject always fills the id, and fills the name, obsolete flag, sort order and note type
 * only when neither the row nor the revision is deleted.
 */
using System;
using Newtonsoft.Json;
using NLog;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using static System.Guid;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("notecategories")]
    public class NoteCategory_Sync:IObj_Sync
    {
        public NoteCategory_Sync()
        {
            ObjectName = "notecategory";
            ObjectNamePlural = "notecategories";
            LatestVersion = 1;
        }
        
        protected override object GetSyncObject(Revision revision)
        {
            var notecategory = new NoteCategory(revision.DBInfo, revision.RowID);
            // Sets the id from the revision again, so the sync object carries it whatever the load
            // found.
            notecategory.NoteCategoryID = revision.RowID;
            return ToSyncObject(notecategory, revision);
        }
        
        public object ToSyncObject(NoteCategory notecategory, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_NoteCategory_V1 obj = new Obj_NoteCategory_V1();
                obj.NoteCategoryID = notecategory.NoteCategoryID;
                // A deleted row or a deleted revision yields an object with only the id.
                if (!notecategory.Deleted && !revision.Deleted)
                {
                    obj.NoteCategoryName = notecategory.NoteCategoryName;
                    obj.Obsolete = notecategory.Obsolete;
                    // Numbers travel as strings; the note type is sent as its integer value, so a
                    // value of 2 becomes "2".
                    obj.SortOrder = notecategory.SortOrder.ToString();
                    obj.NoteType = ((int)notecategory.NoteType).ToString();
                }

                ret = obj;
            }
            catch
            {

            }
            // Any exception while building is swallowed, and null is returned.
            return ret;
        }
    }
}
