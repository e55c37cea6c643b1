/*
 * Entry point for received companyfarmresponsibility revisions: it holds the V1 factory given to
 * its constructor and forwards only the fast-path ProcessRevision, passing the caller's list by
 * reference so the queued rows land in it.
 */
using System.Collections.Generic;

using CropRecordsClientDB;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("companyfarmresponsibility")]
	[CropRecordsPCL.SRDISingleton]
	internal class Obj_CompanyFarmResponsibility_Factory : IObj_Factory
	{
		Obj_CompanyFarmResponsibility_V1_Factory xm;
		public Obj_CompanyFarmResponsibility_Factory(Obj_CompanyFarmResponsibility_V1_Factory obj_CompanyFarmResponsibility_V1_Factory)
		{
			xm = obj_CompanyFarmResponsibility_V1_Factory;
		}

		public ProcessRevisionResult ProcessRevision(Revision_v1 revision
															, ClientDeviceUser clientDeviceUser
															,ref List<IBaseRow_FastUpdate> FastUpdates
															)
		{
			return xm.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}

	}


}
