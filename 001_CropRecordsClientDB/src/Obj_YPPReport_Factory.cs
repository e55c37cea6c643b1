/*
 * Handles received "yppreport" objects by forwarding each revision, device user and fast-update
 * list unchanged to the injected Obj_YPPReport_V1_Factory.
 */
namespace CropRecordsClientDB {
    [Attribute_SyncObjectName_Received("yppreport")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_YPPReport_Factory : IObj_Factory {

        Obj_YPPReport_V1_Factory v1Factory { get; set; }
        public Obj_YPPReport_Factory(Obj_YPPReport_V1_Factory obj_YPPReport_V1_Factory) {
            v1Factory = obj_YPPReport_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates) {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
