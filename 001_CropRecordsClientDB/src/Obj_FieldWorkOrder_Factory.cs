/*
 * Routes each received field work order revision to the factory for its ObjectVersion. The four
 * version factories are injected through the constructor and kept in fields. ProcessRevision
 * always calls their fast-update overload and passes the caller's list through by reference.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using JalmeDor.Core.Reports;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

#pragma warning disable IDE0090 // Use 'new(...)'
namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("fieldworkorder")]
	[SRDISingleton]
	class Obj_FieldWorkOrder_Factory : IObj_Factory
	{
		private Obj_FieldWorkOrder_V1_Factory obj_FieldWorkOrder_V1_Factory;
		private Obj_FieldWorkOrder_V2_Factory obj_FieldWorkOrder_V2_Factory;
		private Obj_FieldWorkOrder_V3_Factory obj_FieldWorkOrder_V3_Factory;
		private Obj_FieldWorkOrder_V4_Factory obj_FieldWorkOrder_V4_Factory;

		public Obj_FieldWorkOrder_Factory(
			Obj_FieldWorkOrder_V1_Factory obj_FieldWorkOrder_V1_Factory,
			Obj_FieldWorkOrder_V2_Factory obj_FieldWorkOrder_V2_Factory, 
			Obj_FieldWorkOrder_V3_Factory obj_FieldWorkOrder_V3_Factory, 
			Obj_FieldWorkOrder_V4_Factory obj_FieldWorkOrder_V4_Factory)
		{
			this.obj_FieldWorkOrder_V1_Factory = obj_FieldWorkOrder_V1_Factory;
			this.obj_FieldWorkOrder_V2_Factory = obj_FieldWorkOrder_V2_Factory;
			this.obj_FieldWorkOrder_V3_Factory = obj_FieldWorkOrder_V3_Factory;
			this.obj_FieldWorkOrder_V4_Factory = obj_FieldWorkOrder_V4_Factory;
		}

		/// <summary>
		/// The result and any entries added to FastUpdates come entirely from the chosen version
		/// factory.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			if (revision.ObjectVersion == 1)
				return obj_FieldWorkOrder_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			if (revision.ObjectVersion == 2)
				return obj_FieldWorkOrder_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			if (revision.ObjectVersion == 3)
				return obj_FieldWorkOrder_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

			// Any version not matched above falls through to here, so 4, 0, negative values and
			// higher numbers such as 5 are all read as V4 payloads.
			return obj_FieldWorkOrder_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
