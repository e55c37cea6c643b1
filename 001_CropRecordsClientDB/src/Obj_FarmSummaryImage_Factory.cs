/*
 * Declares the event arguments for farm summary image changes, which carry the image and farm IDs.
 * It also declares a factory that handles received "farmsummaryimage" objects by passing each
 * revision to the batched overload of the YieldPotentialProgram V1 factory.
 */
namespace CropRecordsClientDB {
    public class FarmSummaryImage_EventArgs : CR_EventArgs {
        public Guid FarmSummaryImageId = Guid.Empty;


        public Guid FarmId = Guid.Empty;

        public FarmSummaryImage_EventArgs() : base() { }
    }

    [Attribute_SyncObjectName_Received("farmsummaryimage")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_FarmSummaryImage_Factory : IObj_Factory {

        YieldPotentialProgram.FarmSummaryImages.Obj_FarmSummaryImage_V1_Factory v1Factory { get; set; }
        public Obj_FarmSummaryImage_Factory(YieldPotentialProgram.FarmSummaryImages.Obj_FarmSummaryImage_V1_Factory obj_FarmSummaryImage_V1_Factory) {
            v1Factory = obj_FarmSummaryImage_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates) {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
