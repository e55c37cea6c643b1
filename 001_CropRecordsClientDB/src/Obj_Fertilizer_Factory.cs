/*
 * Routes each received fertilizer revision to the factory for its object version, always through
 * the batched path that queues rows in FastUpdates. Versions 1 to 4 go to their own factories, and
 * every other value goes to the version-5 factory.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("fertilizer")]
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_Fertilizer_Factory : IObj_Factory
	{
		/// <summary>
		/// One factory per version, all supplied through the constructor.
		/// </summary>
		private Obj_Fertilizer_V1_Factory v1Factory = null;
		private Obj_Fertilizer_V2_Factory v2Factory = null;
		private Obj_Fertilizer_V3_Factory v3Factory = null;
		private Obj_Fertilizer_V4_Factory v4Factory = null;
		private Obj_Fertilizer_V5_Factory v5Factory = null;
		public Obj_Fertilizer_Factory(Obj_Fertilizer_V1_Factory obj_Fertilizer_V1_Factory, Obj_Fertilizer_V2_Factory obj_Fertilizer_V2_Factory, Obj_Fertilizer_V3_Factory obj_Fertilizer_V3_Factory, Obj_Fertilizer_V4_Factory obj_Fertilizer_V4_Factory, Obj_Fertilizer_V5_Factory obj_Fertilizer_V5_Factory)
		{
			v1Factory = obj_Fertilizer_V1_Factory;
			v2Factory = obj_Fertilizer_V2_Factory;
			v3Factory = obj_Fertilizer_V3_Factory;
			v4Factory = obj_Fertilizer_V4_Factory;
			v5Factory = obj_Fertilizer_V5_Factory;
		}

		/// <summary>
		/// Example: ObjectVersion 3 reaches v3Factory, while 0, 6 or any negative number falls to
		/// the last branch and is read as version 5. The ref list is passed straight through, so
		/// rows the chosen factory adds are seen by the caller.
		/// </summary>
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			if (revision.ObjectVersion == 1)
			{
				return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
			else if (revision.ObjectVersion == 2)
			{
				return v2Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
			else if (revision.ObjectVersion == 3)
			{
				return v3Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
			else if (revision.ObjectVersion == 4)
			{
				return v4Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
			else
			{
				return v5Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
			}
		}
	}
}
