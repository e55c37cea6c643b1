/*
 * Builds the V1 sync object for a fertilizing unit config revision. GetSyncObject loads the row by
 * the revision's row ID and hands it to ToSyncObject. ToSyncObject copies the fields only when
 * neither the row nor the revision is deleted; otherwise the object carries just the ID.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fertilizingunitconfigs")]
    public class FertilizingUnitConfig_Sync : IObj_Sync
    {
        public FertilizingUnitConfig_Sync()
        {
            ObjectName = "fertilizingunitconfig";
            ObjectNamePlural = "fertilizingunitconfigs";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var fertilizingunitconfig = new FertilizingUnitConfig(revision.DBInfo, revision.RowID);
            // If the row is missing, Load clears the ID to Guid.Empty. Putting the revision's ID
            // back keeps a deleted or absent row from syncing with an empty ID.
            fertilizingunitconfig.FertilizingUnitConfigID = revision.RowID;
            return ToSyncObject(fertilizingunitconfig, revision);
        }
        public object ToSyncObject(FertilizingUnitConfig fertilizingunitconfig, Revision revision)
        {
            object syncobj = null;
            try
            {
                var obj = new Obj_FertilizingUnitConfig_V1();
                obj.FertilizingUnitConfigID = fertilizingunitconfig.FertilizingUnitConfigID;
                // A deleted row or a deleted revision sends only the ID, and the other fields of
                // the sync object are left unset.
                if ((!fertilizingunitconfig.Deleted && !revision.Deleted))
                {
                    obj.FertilizingUnitConfigID = fertilizingunitconfig.FertilizingUnitConfigID; obj.FertilizingUnitID = fertilizingunitconfig.FertilizingUnitID; obj.Tank1FertilizerID = fertilizingunitconfig.Tank1FertilizerID; obj.Tank1BlendID = fertilizingunitconfig.Tank1BlendID; obj.Tank1Product = fertilizingunitconfig.Tank1Product; obj.Tank1ProductPct = fertilizingunitconfig.Tank1ProductPct; obj.Tank1Min = fertilizingunitconfig.Tank1Min; obj.Tank1Max = fertilizingunitconfig.Tank1Max; obj.Tank2FertilizerID = fertilizingunitconfig.Tank2FertilizerID; obj.Tank2BlendID = fertilizingunitconfig.Tank2BlendID; obj.Tank2Product = fertilizingunitconfig.Tank2Product; obj.Tank2ProductPct = fertilizingunitconfig.Tank2ProductPct; obj.Tank2Min = fertilizingunitconfig.Tank2Min; obj.Tank2Max = fertilizingunitconfig.Tank2Max; obj.Description = fertilizingunitconfig.Description;
                }

                syncobj = obj;
            }
            catch { }
            // Any exception while building the object leaves syncobj null, and null is returned.
            return syncobj;
        }
    }
}
