/*
 * Builds the outgoing V1 sync object for an overall-rating revision. GetSyncObject loads the row
 * the revision names, and ToSyncObject copies its fields into an Obj_OverallRating_V1. When either
 * the row or the revision is deleted, only the ID is sent.
 */
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("overallratings")]
    public class OverallRating_Sync : IObj_Sync
    {
        public OverallRating_Sync()
        {
            ObjectName = "overallrating";
            ObjectNamePlural = "overallratings";
            LatestVersion = 1;
        }


        protected override object GetSyncObject(Revision revision)
        {
            // If no row loads, the object's fields are cleared, so the ID is set again from the
            // revision to keep the payload addressed to the right row.
            var o = new OverallRating(revision.DBInfo, revision.RowID)
            {
                OverallRatingID = revision.RowID
            };
            return ToSyncObject(o, revision);
        }

        public object ToSyncObject(OverallRating overallrating, Revision revision)
        {
            object syncObject = null;

            try
            {
                var soov1 = new CropRecordsPCL.Sync.Obj_OverallRating_V1();
                soov1.OverallRatingID = overallrating.OverallRatingID;
                // A deletion on either side sends just the ID; rating, obsolete flag and sort
                // order stay at the sync object's defaults.
                if (!overallrating.Deleted && !revision.Deleted)
                {
                    soov1.Rating = overallrating.Rating;
                    soov1.Obsolete = overallrating.Obsolete;
                    // The long sort order travels as decimal text, for example 638000000000000000
                    // becomes "638000000000000000".
                    soov1.SortOrder = overallrating.SortOrder.ToString();
                }
                syncObject = soov1;
            }
            catch (Exception)
            {

            }
            // This is null only when building the sync object threw, since the exception is caught
            // and discarded.
            return syncObject;
        }
    }
}
