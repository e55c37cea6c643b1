/*
 * Turns a locally stored company-equipment row into a version-1 sync payload for outgoing
 * revisions, and routes incoming company-equipment revisions to the version-1 factory.
 * GetSyncObject loads the row by the revision's RowID and hands it to ToSyncObject. ToSyncObject
 * always copies the key, and copies the other columns only when neither the row nor the revision
 * is deleted.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
 	[Attribute_SyncObjectName_Revision("companyequipment")]
	public class CompanyEquipment_Sync : IObj_Sync
	{ 		
		public CompanyEquipment_Sync()
		{
			ObjectName = "companyequipment";
			ObjectNamePlural = "companyequipment";
			LatestVersion = 1;
		}
		protected override object GetSyncObject(Revision revision)
		{
			CompanyEquipment companyequipment = new CompanyEquipment(revision.DBInfo, revision.RowID);

			companyequipment.CompanyEquipmentID = revision.RowID;

			return ToSyncObject(companyequipment,revision);
		}
		public object ToSyncObject(CompanyEquipment companyequipment, Revision revision)
		{
			object toReturn = null;
			try
			{
				CropRecordsPCL.Sync.Obj_CompanyEquipment_V1 V1_syncObj = new CropRecordsPCL.Sync.Obj_CompanyEquipment_V1();
				V1_syncObj.CompanyEquipmentID = companyequipment.CompanyEquipmentID;
				// A deleted row or revision yields a payload carrying only CompanyEquipmentID,
				// with the other fields left at the payload type's defaults.
				if (companyequipment.Deleted == false && revision.Deleted == false)
				{
					V1_syncObj.EquipmentID = companyequipment.EquipmentID;
					V1_syncObj.CompanyID = companyequipment.CompanyID;
					V1_syncObj.IsOwner = companyequipment.IsOwner;
					V1_syncObj.IsRenter = companyequipment.IsRenter;
				}
				toReturn = V1_syncObj;
			}
			catch
			{
			}
			// Null here means an exception was raised while the payload was being built.
			return toReturn;
		}
	}
	[Attribute_SyncObjectName_Received("companyequipment")]
	[CropRecordsPCL.SRDISingleton]
	class Obj_CompanyEquipment_Factory : IObj_Factory
	{
		Obj_CompanyEquipment_V1_Factory m_Obj_CompanyEquipment_V1_Factory;
		public Obj_CompanyEquipment_Factory(Obj_CompanyEquipment_V1_Factory obj_CompanyEquipment_V1_Factory)
		{
			this.m_Obj_CompanyEquipment_V1_Factory = obj_CompanyEquipment_V1_Factory;
		}
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates) // call from main code that processes Revisions
		{
			// The V1 overload called here adds the row and its revision to FastUpdates instead of
			// saving them directly.
			return m_Obj_CompanyEquipment_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
