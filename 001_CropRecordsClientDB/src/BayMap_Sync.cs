/*
 * Turns a stored bay map into the version 1 sync payload for a revision. GetSyncObject loads the
 * row named by the revision and passes it to ToSyncObject, which always builds Obj_BayMap_V1.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("baymaps")]
    public class BayMap_Sync : IObj_Sync
    {
        public BayMap_Sync()
            : base()
        {
            this.ObjectName = "baymap";
            this.ObjectNamePlural = "baymaps";
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // If the row is missing, Load clears BayMapID, so the next line restores it from the
            // revision.
            BayMap baymap = new BayMap(revision.DBInfo, revision.RowID);
            baymap.BayMapID = revision.RowID;
            return ToSyncObject(baymap, revision);
        }
        public object ToSyncObject(BayMap baymap, Revision revision)
        {
            //Always use current version
            object retObject = null;
            try
            {
                Obj_BayMap_V1 syncObject = new Obj_BayMap_V1();
                syncObject.BayMapID = baymap.BayMapID;
                // A deleted map or deleted revision sends only its ID; every other field is left
                // unset.
                if (baymap.Deleted == false && revision.Deleted == false)
                {
                    syncObject.FieldID = baymap.FieldID;
                    syncObject.FarmContactID = baymap.FarmContactID;
                    syncObject.FileReferenceID1 = baymap.FileReferenceID1;
                    syncObject.FileReferenceID2 = baymap.FileReferenceID2;
                    syncObject.FileReferenceID3 = baymap.FileReferenceID3;
                    syncObject.CropPlantingID = baymap.CropPlantingID;
                    syncObject.Notes = baymap.Notes;
                    syncObject.MapCaption1 = baymap.MapCaption1;
                    syncObject.MapCaption2 = baymap.MapCaption2;
                    syncObject.MapCaption3 = baymap.MapCaption3;
                    syncObject.DateCreatedTicks = baymap.DateCreatedTicks;
                    syncObject.Complete = baymap.Complete;
                }
                retObject = syncObject;
            }
            catch { }
            // Any exception during the copy makes this method return null.
            return retObject;
        }
    }
}
