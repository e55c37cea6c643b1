/*
 * Turns a stored land form modification into its version 1 sync object for outgoing revisions.
 * GetSyncObject loads the row named by the revision and passes it to ToSyncObject. ToSyncObject
 * copies the data fields only when neither the row nor the revision is marked deleted.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("landformmods")]
    public class LandFormMod_Sync : IObj_Sync
    {
        public LandFormMod_Sync() 
        {
            ObjectName = "landformmod";
            this.ObjectNamePlural = "landformmods";
            this.LatestVersion = 1;
        }

        /// <summary>
        /// The ID is set again after loading because a failed load clears it to Guid.Empty; this
        /// way even a missing row produces an object that carries the revision's ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            var lfMod = new LandFormMod(revision.DBInfo, revision.RowID);
            lfMod.LandFormModID = revision.RowID;
            return ToSyncObject(lfMod, revision);
        }

        

        public object ToSyncObject(LandFormMod farmseedingrate, Revision revision)
        {
            object outObject = null;
            try
            {
                Obj_LandFormMods_V1 syncObject_v1 = new Obj_LandFormMods_V1();

                syncObject_v1.LandFormModID = farmseedingrate.LandFormModID;

                // Deleted objects are sent with their ID only, and every other field stays at the
                // Obj_LandFormMods_V1 default.
                if ((!farmseedingrate.Deleted) && (!revision.Deleted))
                {
                    syncObject_v1.CompanyID = farmseedingrate.CompanyID;
                    syncObject_v1.Description = farmseedingrate.Description;
                    syncObject_v1.Category = farmseedingrate.Category;
                    syncObject_v1.JsonData = farmseedingrate.JsonData;
                    syncObject_v1.JsonVersion = farmseedingrate.JsonVersion;
                    syncObject_v1.Region = farmseedingrate.Region;
                    syncObject_v1.Obsolete = farmseedingrate.Obsolete;
                }

                outObject = syncObject_v1;
                return outObject;
            }
            catch { }
            return outObject;
            
        }

    }

}
