/*
 * Handles each received revision of the soiltestsamplename sync object by passing it to the
 * version-1 factory's fast-update overload. That overload queues the row change and its revision
 * in FastUpdates instead of saving directly.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Scrutor;

namespace CropRecordsClientDB;

[Attribute_SyncObjectName_Received("soiltestsamplename")]
[SRDISingleton]
class Obj_SoilTestSampleName_Factory : IObj_Factory
{
	private Obj_SoilTestSampleName_V1_Factory _obj_SoilTestSampleName_V1_Factory;


	public Obj_SoilTestSampleName_Factory(Obj_SoilTestSampleName_V1_Factory obj_SoilTestSampleName_V1_Factory)
	{
		_obj_SoilTestSampleName_V1_Factory = obj_SoilTestSampleName_V1_Factory;
	}

	public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,
		ref List<IBaseRow_FastUpdate> FastUpdates)
	{
		return _obj_SoilTestSampleName_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
	}


}
