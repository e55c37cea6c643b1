/*
 * Applies a received cropplantingsummaryimage revision by deserializing its JSON ObjectData into
 * the V1 sync object. One overload writes the row at once through CropPlantingSummaryImage.Save.
 * The other only queues a fast-update row and its revision for a later batch. Both report failure
 * through the result instead of throwing.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB {
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CropPlantingSummaryImage_V1_Factory {

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser) {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();
            try {
                // JsonConvert returns null for a "null" payload, which makes the next statement
                // throw, so the catch reports failure.
                CropRecordsPCL.Sync.Obj_CropPlantingSummaryImage_V1 Item = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CropPlantingSummaryImage_V1>(revision.ObjectData);

                // The constructor first loads any existing row with this ID; the object
                // initializer then overwrites every synced field with the received values.
                var obj = new CropPlantingSummaryImage(revision.DBInfo, Item.CropPlantingSummaryImageID) {
                    CropPlantingSummaryImageID = Item.CropPlantingSummaryImageID,
                    CropPlantingID = Item.CropPlantingID,
                    FieldID = Item.FieldID,
                    SummaryImageType = Item.SummaryImageType,
                    SummaryImageName = Item.SummaryImageName,
                    SourceDataHash = Item.SourceDataHash,
                    SourceDataHashMethod = Item.SourceDataHashMethod,
                    SummaryImageFileReferenceID = Item.SummaryImageFileReferenceID,
                    ImageDateTicks = Item.ImageDateTicks,
                    ShowOnReport = Item.ShowOnReport,
                    Description = Item.Description,
                    Deleted = revision.Deleted,
                };

                Revision revision1 = revision.ToDatabaseRevision(Item.CropPlantingSummaryImageID, obj);
                // Save(Revision) passes AddRevision false, so applying a received change makes no
                // NewRevision call.
                obj.Save(revision1);
                returnValue.Success = true;
            } catch (Exception ex) {
                returnValue.Success = false;
                // The message includes the full exception text, stack trace included.
                returnValue.ErrorMessage = "Obj_CropPlantingSummaryImage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return returnValue;

        }
        /// <summary>
        /// Nothing is written here; the row and its revision are appended to FastUpdates, in that
        /// order, for the caller to execute later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates) {
            ProcessRevisionResult returnValue = new ProcessRevisionResult();
            try {
                CropRecordsPCL.Sync.Obj_CropPlantingSummaryImage_V1 Item = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_CropPlantingSummaryImage_V1>(revision.ObjectData);

                var obj = new CropPlantingSummaryImage_FastUpdate() {
                    CropPlantingSummaryImageID = Item.CropPlantingSummaryImageID,
                    CropPlantingID = Item.CropPlantingID,
                    FieldID = Item.FieldID,
                    SummaryImageType = Item.SummaryImageType,
                    SummaryImageName = Item.SummaryImageName,
                    SourceDataHash = Item.SourceDataHash,
                    SourceDataHashMethod = Item.SourceDataHashMethod,
                    SummaryImageFileReferenceID = Item.SummaryImageFileReferenceID,
                    ImageDateTicks = Item.ImageDateTicks,
                    ShowOnReport = Item.ShowOnReport,
                    Description = Item.Description,
                    Deleted = revision.Deleted,
                };

                Revision_FastUpdate revision1 = revision.ToDatabaseRevisionFast(Item.CropPlantingSummaryImageID, obj.TableName);
                FastUpdates.Add(obj);
                FastUpdates.Add(revision1);

                returnValue.Success = true;
            } catch (Exception ex) {
                returnValue.Success = false;
                returnValue.ErrorMessage = "Obj_CropPlantingSummaryImage_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }
            return returnValue;

        }
    }
}
