using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    //This object controls how the TissueTestFieldArea object is serialized and deserialized for syncing...typically what you want
    //is what we put here, so you shouldn't need to change this file very often, and almost all of the changes we would make for
    //an update to the sync process we can take care of here...but you don't usually have to make changes here
    [Attribute_SyncObjectName_Revision("tissuetestfieldareas")]
    public class TissueTestFieldArea_Sync : IObj_Sync
    {
        /// <summary>
        /// ObjectName and ObjectNamePlural must match TissueTestFieldArea.init and the attribute
        /// above.
        /// </summary>
        public TissueTestFieldArea_Sync()
        {
            ObjectName = "tissuetestfieldarea"; //defined in TissueTestFieldArea.cs file.
            ObjectNamePlural = "tissuetestfieldareas"; //From the Attribute_SyncObjectName_Revision() attribute.
            LatestVersion = 1; //Current published version of this object.
        }

        //Serialize (db revision to sync object)
        protected override object GetSyncObject(Revision revision)
        {

            //Get TissueTestFieldArea from revision.
            TissueTestFieldArea tissuetestfieldarea = new TissueTestFieldArea(revision.DBInfo, revision.RowID);
            tissuetestfieldarea.TissueTestFieldAreaID = revision.RowID; //We pass this in case the row was deleted and thus not present in the database. In the case that we did not want to pass any parm, we might consider adding a method to TissueTestFieldArea to handle this situation.


          
            return ToSyncObject(tissuetestfieldarea, revision);

        }

        /// <summary>
        /// For deleted rows, only the ID is sent, with no field values. Any exception returns null.
        /// </summary>
        public object ToSyncObject(TissueTestFieldArea tissuetestfieldarea, Revision revision)
        {
            object o = null;

            try {
                Obj_TissueTestFieldArea_V1 obj = new Obj_TissueTestFieldArea_V1();
                obj.TissueTestFieldAreaID = tissuetestfieldarea.TissueTestFieldAreaID;

                //If TissueTestFieldArea is in the database, and the revision is not a delete, we want to use the 
                //values from the database to make a sync object. Normally we will be syncing server --> client,
                //and the revision will always be an update, and not an insert or a delete.
                if (!tissuetestfieldarea.Deleted && !revision.Deleted)
                {
                    obj.FieldArea = tissuetestfieldarea.FieldArea;
                    obj.Obsolete = tissuetestfieldarea.Obsolete;
                    // Sort order is sent as text, so the full 64-bit tick value keeps its exact
                    // digits.
                    obj.SortOrder = tissuetestfieldarea.SortOrder.ToString();
                }

                o = obj;
            }
            catch
            {
                
            }
            return o;
        }



    }
}
