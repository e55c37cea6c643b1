/*
 * Builds the outgoing version-1 sync object for a surfactant revision by loading the row named in
 * the revision and copying its ID and, unless deleted, its name into an Obj_Surfactant_V1.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("surfactants")]
	internal class Surfactant_Sync : IObj_Sync
	{
        public Surfactant_Sync()
        {
            ObjectName = "surfactant";
            ObjectNamePlural = "surfactants";
            LatestVersion = 1;
        }

        protected override dynamic GetSyncObject(Revision revision)
        {
            var obj = new Surfactant(revision.DBInfo, revision.RowID);
            // Surfactant's Load empties the ID when no row matches, so the revision's RowID is set
            // again here to keep it in the sync object.
            obj.SurfactantID = revision.RowID;
            return ToSyncObject(obj, revision);
        }

        public dynamic ToSyncObject(Surfactant surfactant, Revision revision)
        {
            dynamic result = null;
            try
            {
                var obj = new Obj_Surfactant_V1();
                
                obj.SurfactantID = surfactant.SurfactantID;
                // When the row or the revision is deleted, only the ID is sent and the name stays
                // unset.
                if (surfactant.Deleted == false && revision.Deleted == false)
                {
                    obj.SurfactantName = surfactant.SurfactantName;
                }
                result = obj;
            }
            catch
            {
            }
            // Returns null if building the object threw, since the empty catch hides the
            // exception.
            return result;
        }
	}
}
