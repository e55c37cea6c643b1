using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Registers this handler for revisions whose sync object name is "herbiciderate"; every
    /// revision goes to the version 1 processor regardless of ObjectVersion.
    /// </summary>
    [Attribute_SyncObjectName_Received("herbiciderate")]
    internal class Obj_HerbicideRate_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_HerbicideRate_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
