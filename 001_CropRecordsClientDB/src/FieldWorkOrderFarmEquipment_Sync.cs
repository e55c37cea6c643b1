/*
 * Builds the outgoing V1 sync object for a fieldworkorderfarmequipment revision. GetSyncObject
 * loads the row by the revision's RowID and hands it to ToSyncObject. ToSyncObject copies the
 * fields, but sends only the ID when either the row or the revision is deleted.
 */
namespace CropRecordsClientDB
{
	using System;
	using CropRecordsPCL.Sync;

	[Attribute_SyncObjectName_Revision("fieldworkorderfarmequipment")]
	public class FieldWorkOrderFarmEquipment_Sync : IObj_Sync
	{
		public FieldWorkOrderFarmEquipment_Sync()
		{
			ObjectName = "fieldworkorderfarmequipment";
			ObjectNamePlural = "fieldworkorderfarmequipment";
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			FieldWorkOrderFarmEquipment fieldworkorderfarmequipment = new FieldWorkOrderFarmEquipment(revision.DBInfo, revision.RowID);
			// The ID is set from the revision after construction, so the outgoing object carries
			// RowID whatever the constructor left in that property.
			fieldworkorderfarmequipment.FieldWorkOrderFarmEquipmentID = revision.RowID;
			return ToSyncObject(fieldworkorderfarmequipment, revision);
		}

		public object ToSyncObject(FieldWorkOrderFarmEquipment fieldworkorderfarmequipment, Revision revision)
		{
			object ret = null;
			try
			{
				var cObj = new Obj_FieldWorkOrderFarmEquipment_V1();
				cObj.FieldWorkOrderFarmEquipmentID = fieldworkorderfarmequipment.FieldWorkOrderFarmEquipmentID;
				// When deleted, the work order, equipment and notes fields keep the V1 object's
				// defaults, and only the ID identifies the row.
				if (!fieldworkorderfarmequipment.Deleted && !revision.Deleted)
				{
					cObj.FieldWorkOrderID = fieldworkorderfarmequipment.FieldWorkOrderID;
					cObj.FarmEquipmentID = fieldworkorderfarmequipment.FarmEquipmentID;
					cObj.Notes = fieldworkorderfarmequipment.Notes;

				}
				ret = cObj;
			}
			catch (Exception ex)
			{

			}
			// Any exception while building leaves ret null, so callers receive null rather than an
			// exception.
			return ret;
		}
	}
}
