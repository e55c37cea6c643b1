/*
 * Builds the outgoing V1 sync object for a weed-distribution revision. GetSyncObject loads the row
 * the revision names, and ToSyncObject copies its fields, the reverse of the mapping the receiving
 * factory applies.
 */
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("weeddistributions")]
    public class WeedDistribution_Sync : IObj_Sync
    {
        public WeedDistribution_Sync()
        {
            ObjectName = "weeddistribution";
            ObjectNamePlural = "weeddistributions";
            LatestVersion = 1;
        }



        protected override object GetSyncObject(Revision revision)
        {
            // When no row is found, Load clears the object, so the ID is restored from the
            // revision to keep the payload addressed.
            var weeddistribution = new WeedDistribution(revision.DBInfo, revision.RowID);
            weeddistribution.WeedDistributionID = revision.RowID;
            return ToSyncObject(weeddistribution, revision);
        }

        public object ToSyncObject(WeedDistribution weeddistribution, Revision revision)
        {
            object syncObject = null;

            try
            {
                var sov1 = new CropRecordsPCL.Sync.Obj_WeedDistribution_V1();
                sov1.WeedDistributionID = weeddistribution.WeedDistributionID;
                // A deletion on either side sends only the ID, matching the receiver, which copies
                // the other fields only for revisions that are not deleted.
                if (!weeddistribution.Deleted && !revision.Deleted)
                {
                    sov1.Distribution = weeddistribution.Distribution;
                    sov1.Obsolete = weeddistribution.Obsolete;
                    // Sent as decimal text, which the receiving factory turns back into a long
                    // with TryParse.
                    sov1.SortOrder = weeddistribution.SortOrder.ToString();
                }
                syncObject = sov1;
            }
            catch (Exception)
            {
            }
            // This is null only when building the object threw, because the exception is caught
            // and dropped.
            return syncObject;
        }
    }
}
