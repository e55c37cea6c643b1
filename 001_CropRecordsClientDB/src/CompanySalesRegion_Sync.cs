using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Builds the outgoing sync payload for a companysalesregions revision.
    /// </summary>
    [Attribute_SyncObjectName_Revision("companysalesregions")]
    public class CompanySalesRegion_Sync : IObj_Sync
    {
        public CompanySalesRegion_Sync()
        {
            ObjectName = "companysalesregion";
            ObjectNamePlural = "companysalesregions";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            CompanySalesRegion companysalesregion = new CompanySalesRegion(revision.DBInfo, revision.RowID);
            // The id is set again because a failed Load leaves it cleared.
            companysalesregion.CompanySalesRegionID = revision.RowID;
            return ToSyncObject(companysalesregion, revision);
        }

        public object ToSyncObject(CompanySalesRegion companysalesregion, Revision revision)
        {
            object syncobject = null;
            try
            {
                var result = new Obj_CompanySalesRegion_V1()
                {
                    CompanySalesRegionID = companysalesregion.CompanySalesRegionID
                };
                // For deleted rows or revisions only the id is sent.
                if (companysalesregion.Deleted == false && revision.Deleted == false)
                {
                    result.CompanyID = companysalesregion.CompanyID;
                    result.SalesRegionName = companysalesregion.SalesRegionName;
                    result.SalesRegionBoundary = companysalesregion.SalesRegionBoundary;
                }
                syncobject = result;
            }
            catch { }
            return syncobject;
        }
    }
}
