/*
 * Turns a revision of a farm summary image into the versioned object sent during sync.
 * GetSyncObject loads the row named by revision.RowID and passes it to ToSyncObject, which copies
 * its fields into an Obj_FarmSummaryImage_V1.
 */
using CropRecordsPCL.Models;
using CropRecordsClientDB.Sync;
using System.Timers;

namespace CropRecordsClientDB.YieldPotentialProgram.FarmSummaryImages
{
    [Attribute_SyncObjectName_Revision("farmsummaryimages")]
    public class FarmSummaryImage_Sync : IObj_Sync
    {
        public FarmSummaryImage_Sync()
        {
            ObjectName = "farmsummaryimage";
            ObjectNamePlural = "farmsummaryimages";
            // Version 1 matches the Obj_FarmSummaryImage_V1 payload built below.
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            FarmSummaryImage fsi = new FarmSummaryImage(revision.DBInfo, revision.RowID);
            fsi.FarmSummaryImageId = revision.RowID;
            return ToSyncObject(fsi, revision);
        }
        public object ToSyncObject(FarmSummaryImage farmSummaryImage, Revision revision)
        {
            object retval = null;
            try
            {
                CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.Obj_FarmSummaryImage_V1 tf = new CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage.Obj_FarmSummaryImage_V1();
                tf.FarmSummaryImageId = farmSummaryImage.FarmSummaryImageId;
                // When the row or the revision is marked deleted, only the id is filled in and
                // every other field keeps the payload type's defaults.
                if (!farmSummaryImage.Deleted && !revision.Deleted)
                {
                    tf.FarmSummaryImageId = farmSummaryImage.FarmSummaryImageId;
                    tf.FarmId = farmSummaryImage.FarmId;
                    tf.CropYear = farmSummaryImage.CropYear;
                    tf.SummaryImageType = farmSummaryImage.SummaryImageType;
                    tf.SummaryImageName = farmSummaryImage.SummaryImageName;
                    tf.SourceDataHash = farmSummaryImage.SourceDataHash;
                    tf.SourceDataHashMethod = farmSummaryImage.SourceDataHashMethod;
                    tf.SummaryImageFileReferenceId = farmSummaryImage.SummaryImageFileReferenceId;
                    tf.ImageDateTicks = farmSummaryImage.ImageDateTicks;
                    tf.ShowOnReport = farmSummaryImage.ShowOnReport;
                    tf.Description = farmSummaryImage.Description;
                }
                retval = tf;
            }
            catch
            {
            }
            // Null when building the payload threw, since the catch discards the exception.
            return retval;
        }
    }
}
