/*
 * Handles received objects named "cropplantingsummaryimage" by passing each revision, the device
 * user and the shared fast-update list straight to the injected V1 factory's batched overload.
 */
namespace CropRecordsClientDB {
    [Attribute_SyncObjectName_Received("cropplantingsummaryimage")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CropPlantingSummaryImage_Factory : IObj_Factory {

        Obj_CropPlantingSummaryImage_V1_Factory v1Factory { get; set; }
        public Obj_CropPlantingSummaryImage_Factory(Obj_CropPlantingSummaryImage_V1_Factory obj_CropPlantingSummaryImage_V1_Factory) {
            v1Factory = obj_CropPlantingSummaryImage_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates) {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
