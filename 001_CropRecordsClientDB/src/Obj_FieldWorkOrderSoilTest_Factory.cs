/*
 * Dispatches each received fieldworkordersoiltest revision by its ObjectVersion to the matching
 * version-specific factory, which appends the rows to the caller's fast-update batch.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using NLog;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
#region Class
	[Attribute_SyncObjectName_Received("fieldworkordersoiltest")]
	[SRDISingleton()]
	internal class Obj_FieldWorkOrderSoilTest_Factory : IObj_Factory {
		private Obj_FieldWorkOrderSoilTest_V1_Factory _obj_FieldWorkOrderSoilTest_V1_Factory;
		private Obj_FieldWorkOrderSoilTest_V2_Factory _obj_FieldWorkOrderSoilTest_V2_Factory;
		private Obj_FieldWorkOrderSoilTest_V3_Factory _obj_FieldWorkOrderSoilTest_V3_Factory;
		public Obj_FieldWorkOrderSoilTest_Factory(Obj_FieldWorkOrderSoilTest_V1_Factory obj_FieldWorkOrderSoilTest_V1_Factory,
													Obj_FieldWorkOrderSoilTest_V2_Factory obj_FieldWorkOrderSoilTest_V2_Factory,
													Obj_FieldWorkOrderSoilTest_V3_Factory obj_FieldWorkOrderSoilTest_V3_Factory) {
			this._obj_FieldWorkOrderSoilTest_V1_Factory = obj_FieldWorkOrderSoilTest_V1_Factory;
			this._obj_FieldWorkOrderSoilTest_V2_Factory = obj_FieldWorkOrderSoilTest_V2_Factory;
			this._obj_FieldWorkOrderSoilTest_V3_Factory = obj_FieldWorkOrderSoilTest_V3_Factory;
		}
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates) {
			// Versions 1 and 2 go to their own factories; any other value, including 0 or versions
			// above 3, is handled by the V3 factory.
			if (revision.ObjectVersion == 1) {
				return _obj_FieldWorkOrderSoilTest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
			else if (revision.ObjectVersion == 2) {
				return _obj_FieldWorkOrderSoilTest_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
			else {
				return _obj_FieldWorkOrderSoilTest_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
		}
	}
#endregion	
}
