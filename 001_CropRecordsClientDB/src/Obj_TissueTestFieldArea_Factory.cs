using Attribute_SyncObjectName_Received = CropRecordsClientDB.Attribute_SyncObjectName_Received;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Handles received revisions for the object name "tissuetestfieldarea". It always uses the V1
    /// fast-update path.
    /// </summary>
    [Attribute_SyncObjectName_Received("tissuetestfieldarea")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_TissueTestFieldArea_Factory : IObj_Factory
    {
        private Obj_TissueTestFieldArea_V1_Factory arf;

        public Obj_TissueTestFieldArea_Factory(Obj_TissueTestFieldArea_V1_Factory obj_TissueTestFieldArea_V1_Factory)
        {
            arf = obj_TissueTestFieldArea_V1_Factory;
        }
        /// <summary>
        /// Receives a Revision and determines what the version is, then processes it appropriately adds or updates to the database
        /// NOTE: because the server is not concerned with the TissueTestFieldArea class we don't create/save one, only the revisions.
        /// </summary>
        /// <param name="revision"></param>
        /// <param name="clientDeviceUser"></param>
        /// <returns></returns>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            // Rows are queued into FastUpdates, not saved here; the caller writes them later.
            return arf.ProcessRevision(revision,clientDeviceUser, ref FastUpdates);
        }
    }
}
