/*
 * Hands each received field operation product revision to the version 1 factory supplied through
 * the constructor and returns that factory's result unchanged.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	[CropRecordsPCL.SRDISingleton]
	[Attribute_SyncObjectName_Received("fieldoperationproduct")]
	internal class Obj_FieldOperationProduct_Factory : IObj_Factory
	{
		private Obj_FieldOperationProduct_V1_Factory v1Factory;

		public Obj_FieldOperationProduct_Factory(Obj_FieldOperationProduct_V1_Factory obj_FieldOperationProduct_V1_Factory)
		{
			v1Factory = obj_FieldOperationProduct_V1_Factory;
		}

		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			// FastUpdates is passed on by reference, so the V1 factory may add to the caller's
			// list or replace it.
			return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
