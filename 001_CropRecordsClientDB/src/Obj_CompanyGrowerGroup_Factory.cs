/*
 * Handles received company grower group revisions on the fast-update path by handing each one to
 * the version 1 factory supplied at construction. The queued rows and revisions end up in the
 * caller's FastUpdates list.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using JalmeDor.Core.Login;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("companygrowergroup")]
	[SRDISingleton()]
	internal class Obj_CompanyGrowerGroup_Factory : IObj_Factory
	{
		private Obj_CompanyGrowerGroup_V1_Factory _obj_CompanyGrowerGroup_V1_Factory;

		public Obj_CompanyGrowerGroup_Factory(Obj_CompanyGrowerGroup_V1_Factory obj_CompanyGrowerGroup_V1_Factory)
		{
			_obj_CompanyGrowerGroup_V1_Factory = obj_CompanyGrowerGroup_V1_Factory;
		}
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			// No version is checked here; every revision goes to the version 1 handler.
			return _obj_CompanyGrowerGroup_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
		
	}
}
