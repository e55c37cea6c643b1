/*
 * Builds the outgoing version 1 sync object for an additive revision by loading the row named in
 * the revision and copying its fields. For a deleted row or revision, only AdditiveID is filled.
 * Any exception while building leaves the result null.
 */
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("additives")]
    public class Additive_Sync : IObj_Sync
    {
        public Additive_Sync()
        {
            ObjectName = "additive";
            ObjectNamePlural = "additives";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // If no row matches, Load keeps the revision's ID and leaves every other field at its
            // default.
            Additive a = new Additive(revision.DBInfo, revision.RowID);
            a.AdditiveID = revision.RowID;
            return ToSyncObject(a, revision);
        }
        public object ToSyncObject(Additive additive, Revision revision)
        {
            object ret = null;
            try
            {
                CropRecordsPCL.Sync.Obj_Additive_V1 NewObj = new CropRecordsPCL.Sync.Obj_Additive_V1();
                NewObj.AdditiveID = additive.AdditiveID;

                if (!additive.Deleted && !revision.Deleted)// If we are deleting we don't need to send other data 
                {
                    NewObj.HerbicideID = additive.HerbicideID;
                    NewObj.AdditiveHerbicideID= additive.AdditiveHerbicideID;
                    NewObj.Description = additive.Description;
                    // AdditiveGroup is sent as text, so 3 becomes "3".
                    NewObj.AdditiveGroup = additive.AdditiveGroup.ToString();
                    NewObj.AutoAdd = additive.AutoAdd;
                }
                ret = NewObj;
            }
            catch
            {

            }
            return ret;
        }
        
    }

}
