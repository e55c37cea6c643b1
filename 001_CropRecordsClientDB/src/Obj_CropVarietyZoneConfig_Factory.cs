/*
 * Receives incoming cropvarietyzoneconfig revisions and passes each one to the version 1 factory's
 * fast path. That path queues rows in FastUpdates instead of writing them.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("cropvarietyzoneconfig")]
[SRDISingleton]
internal class Obj_CropVarietyZoneConfig_Factory(Obj_CropVarietyZoneConfig_V1_Factory obj_CropVarietyZoneConfig_V1_Factory) : IObj_Factory
{
    private readonly Obj_CropVarietyZoneConfig_V1_Factory v1Factory = obj_CropVarietyZoneConfig_V1_Factory;

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
    {
        return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }
}
