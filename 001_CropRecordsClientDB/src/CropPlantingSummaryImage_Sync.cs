/*
 * Turns a local summary image row into a version 1 sync object for an outgoing revision.
 * GetSyncObject loads the row named by the revision's RowID and passes it to ToSyncObject.
 * ToSyncObject always copies the ID, but copies the other fields only for rows that are not
 * deleted.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB {
    [Attribute_SyncObjectName_Revision("cropplantingsummaryimages")]
    public class CropPlantingSummaryImage_Sync : IObj_Sync {
        public CropPlantingSummaryImage_Sync() {
            ObjectName = "cropplantingsummaryimage";
            ObjectNamePlural = "cropplantingsummaryimages";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision) {
            CropPlantingSummaryImage cropplantingsummaryimage = new CropPlantingSummaryImage(revision.DBInfo, revision.RowID);
            cropplantingsummaryimage.CropPlantingSummaryImageID = revision.RowID;
            return ToSyncObject(cropplantingsummaryimage, revision);
        }

        public object ToSyncObject(CropPlantingSummaryImage cropplantingsummaryimage, Revision revision) {
            object returnItem = null;
            try {
                CropRecordsPCL.Sync.Obj_CropPlantingSummaryImage_V1 syncObject = new CropRecordsPCL.Sync.Obj_CropPlantingSummaryImage_V1();
                syncObject.CropPlantingSummaryImageID = cropplantingsummaryimage.CropPlantingSummaryImageID;
                // When either the row or the revision is deleted, only the ID is filled, so the
                // receiver gets an object carrying the ID with the rest left at defaults.
                if (!cropplantingsummaryimage.Deleted && !revision.Deleted) {
                    syncObject.CropPlantingSummaryImageID = cropplantingsummaryimage.CropPlantingSummaryImageID;
                    syncObject.CropPlantingID = cropplantingsummaryimage.CropPlantingID;
                    syncObject.FieldID = cropplantingsummaryimage.FieldID;
                    syncObject.SummaryImageType = cropplantingsummaryimage.SummaryImageType;
                    syncObject.SummaryImageName = cropplantingsummaryimage.SummaryImageName;
                    syncObject.SourceDataHash = cropplantingsummaryimage.SourceDataHash;
                    syncObject.SourceDataHashMethod = cropplantingsummaryimage.SourceDataHashMethod;
                    syncObject.SummaryImageFileReferenceID = cropplantingsummaryimage.SummaryImageFileReferenceID;
                    syncObject.ImageDateTicks = cropplantingsummaryimage.ImageDateTicks;
                    syncObject.ShowOnReport = cropplantingsummaryimage.ShowOnReport;
                    syncObject.Description = cropplantingsummaryimage.Description;
                }
                returnItem = syncObject;
            } catch { }

            return returnItem;
        }
    }
}
