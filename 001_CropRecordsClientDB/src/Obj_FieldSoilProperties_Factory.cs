/*
 * Passes each revision, together with the caller's FastUpdates list, to the version-1 factory's
 * batching overload, which queues the writes instead of saving them.
 */
namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("fieldsoilproperty")]
[CropRecordsPCL.SRDISingleton]
internal class Obj_FieldSoilProperties_Factory : IObj_Factory
{
    private Obj_FieldSoilProperties_V1_Factory _obj_FieldSoilProperties_V1_Factory;

    public Obj_FieldSoilProperties_Factory(Obj_FieldSoilProperties_V1_Factory obj_FieldSoilProperties_V1_Factory)
    {
        this._obj_FieldSoilProperties_V1_Factory = obj_FieldSoilProperties_V1_Factory;
    }

	public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
	{
		// This class reaches only the batching overload of the version-1 factory.
		return this._obj_FieldSoilProperties_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
	}
}
