/*
 * Passes each received companyfarmpermission revision, its device user and the fast-update list
 * (by reference) to the version-1 factory given to the constructor, and returns that factory's
 * result.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Received("companyfarmpermission")]
	[SRDISingleton]
	class Obj_CompanyFarmPermission_Factory : IObj_Factory
	{
		private Obj_CompanyFarmPermission_V1_Factory xl;
		public Obj_CompanyFarmPermission_Factory(Obj_CompanyFarmPermission_V1_Factory obj_CompanyFarmPermission_V1_Factory)
		{
			xl = obj_CompanyFarmPermission_V1_Factory;
		}
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
		{
			return xl.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}}
}
