/*
 * Builds the version-1 sync payload for an equipment-fuel row and routes received equipment-fuel
 * revisions to their version-1 factory. GetSyncObject loads the row through EquipmentFuel's
 * loading constructor, which leaves default values when the row is missing. ToSyncObject then
 * copies the fields into Obj_EquipmentFuel_V1.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
 	[Attribute_SyncObjectName_Revision("equipmentfuel")]
	public class EquipmentFuel_Sync : IObj_Sync
	{ 		
		public EquipmentFuel_Sync()
		{
			ObjectName = "equipmentfuel";
			ObjectNamePlural = "equipmentfuel";
			LatestVersion = 1;
		}
		protected override object GetSyncObject(Revision revision)
		{
			EquipmentFuel equipmentfuel = new EquipmentFuel(revision.DBInfo, revision.RowID);

			// Load already keeps the requested ID whether the row is found or missing, so this
			// assignment leaves it as revision.RowID either way.
			equipmentfuel.EquipmentFuelID = revision.RowID;

			return ToSyncObject(equipmentfuel,revision);
		}
		public object ToSyncObject(EquipmentFuel equipmentfuel, Revision revision)
		{
			object toReturn = null;
			try
			{
				CropRecordsPCL.Sync.Obj_EquipmentFuel_V1 V1_syncObj = new CropRecordsPCL.Sync.Obj_EquipmentFuel_V1();
				V1_syncObj.EquipmentFuelID = equipmentfuel.EquipmentFuelID;
				// Only the key is sent for a deleted row or a delete revision; the remaining
				// fields stay at the payload's defaults.
				if (equipmentfuel.Deleted == false && revision.Deleted == false)
				{
					V1_syncObj.EquipmentID = equipmentfuel.EquipmentID;
					// The timestamp is copied as a DateTime, not as the ticks stored in the
					// database.
					V1_syncObj.FuelTimeStamp = equipmentfuel.FuelTimeStamp;
					V1_syncObj.Quantity = equipmentfuel.Quantity;
					V1_syncObj.QuantityUnit = equipmentfuel.QuantityUnit;
					V1_syncObj.Price = equipmentfuel.Price;
					V1_syncObj.PriceUnit = equipmentfuel.PriceUnit;
					V1_syncObj.MachineHours = equipmentfuel.MachineHours;
					V1_syncObj.Vendor = equipmentfuel.Vendor;
					V1_syncObj.FilledBy = equipmentfuel.FilledBy;
					V1_syncObj.FarmContactID = equipmentfuel.FarmContactID;
					V1_syncObj.FuelType = equipmentfuel.FuelType;
					V1_syncObj.Notes = equipmentfuel.Notes;
					V1_syncObj.Description = equipmentfuel.Description;
					V1_syncObj.TransactionNumber = equipmentfuel.TransactionNumber;
					V1_syncObj.TotalCost = equipmentfuel.TotalCost;
					V1_syncObj.Tax1 = equipmentfuel.Tax1;
					V1_syncObj.Tax2 = equipmentfuel.Tax2;
				}
				toReturn = V1_syncObj;
			}
			catch
			{
			}
			// Returns null if building the payload throws, since the catch discards the exception.
			return toReturn;
		}
	}
	[Attribute_SyncObjectName_Received("equipmentfuel")]
	[CropRecordsPCL.SRDISingleton]
	class Obj_EquipmentFuel_Factory : IObj_Factory
	{
		Obj_EquipmentFuel_V1_Factory m_Obj_EquipmentFuel_V1_Factory;
		public Obj_EquipmentFuel_Factory(Obj_EquipmentFuel_V1_Factory obj_EquipmentFuel_V1_Factory)
		{
			this.m_Obj_EquipmentFuel_V1_Factory = obj_EquipmentFuel_V1_Factory;
		}
		public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates) // call from main code that processes Revisions
		{
			// Forwards the revision and the shared FastUpdates list unchanged to the injected
			// version-1 factory.
			return m_Obj_EquipmentFuel_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
		}
	}
}
