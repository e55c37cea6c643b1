/*
 * Builds the version 1 sync object for a seed rate unit named by a revision, loading the unit from
 * the revision's database and copying its fields.
 */
using System.Data.SQLite;

using Newtonsoft.Json;



namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("seedrateunits")]
    public class SeedRateUnit_Sync : IObj_Sync
    {
        public SeedRateUnit_Sync()
        {

            ObjectName = "seedrateunit";
            ObjectNamePlural = "seedrateunits";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // ID is set again after construction because a failed load clears it to Guid.Empty,
            // and the sync object must still carry the revision's row ID.
            return ToSyncObject(new SeedRateUnit(revision.DBInfo, revision.RowID) { SeedRateUnitID = revision.RowID }, revision);
        }
        public static object ToSyncObject(SeedRateUnit seedrateunit, Revision revision)
        {
            object ret = null;
            try
            {
                CropRecordsPCL.Sync.Obj_SeedRateUnit_V1 sro = new CropRecordsPCL.Sync.Obj_SeedRateUnit_V1();
                sro.SeedRateUnitID = seedrateunit.SeedRateUnitID;
                // For a deleted unit or a deleted revision only the ID is sent.
                if (!seedrateunit.Deleted && !revision.Deleted)
                {
                    sro.UnitOf = seedrateunit.UnitOf;
                    sro.UnitPer = seedrateunit.UnitPer;
                    sro.Unit = seedrateunit.Unit;
                    sro.SortOrder = seedrateunit.SortOrder;
                   
                }
                // Any exception while copying leaves ret null, so the caller gets null rather than
                // an error.
                ret = sro;
            }
            catch
            {
            }
            return ret;
        }


    }
}
