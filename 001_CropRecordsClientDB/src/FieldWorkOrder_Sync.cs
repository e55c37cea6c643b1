/*
 * Turns a stored field work order into the version 4 object sent out during sync. The constructor
 * fixes the object names and marks version 4 as the latest. GetSyncObject builds a FieldWorkOrder
 * from the revision's database info and row ID, then passes it with the revision to ToSyncObject.
 * ToSyncObject copies the fields into an Obj_FieldWorkOrder_V4. A deleted row or deleted revision
 * yields a payload carrying only the ID, and an exception while copying yields null.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Globalization;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("fieldworkorders")]
	public class FieldWorkOrder_Sync : IObj_Sync
	{
		public FieldWorkOrder_Sync()
		{
			ObjectName = "fieldworkorder";
			ObjectNamePlural = "fieldworkorders";
			// Version 4 matches the Obj_FieldWorkOrder_V4 built in ToSyncObject. On the receiving
			// side, Obj_FieldWorkOrder_Factory sends any version other than 1 to 3 to its V4
			// factory.
			LatestVersion = 4;
		}

		protected override object GetSyncObject(Revision revision)
		{
			FieldWorkOrder fieldworkorder = new FieldWorkOrder(revision.DBInfo, revision.RowID);
			// ToSyncObject reads FieldWorkOrderID from this object, so setting it here makes the
			// outgoing ID equal the revision's RowID.
			fieldworkorder.FieldWorkOrderID = revision.RowID;

			return ToSyncObject(fieldworkorder, revision);
		}

		public object ToSyncObject(FieldWorkOrder fieldworkorder, Revision revision)
		{
			object o = null;
			try
			{
				Obj_FieldWorkOrder_V4 fieldworkorderSyncObj = new Obj_FieldWorkOrder_V4();

				fieldworkorderSyncObj.FieldWorkOrderID = fieldworkorder.FieldWorkOrderID;
				// If either flag is set, only FieldWorkOrderID is filled and every other field
				// keeps the V4 object's default, so a deletion sends just the ID.
				if (!fieldworkorder.Deleted && !revision.Deleted)
				{
					fieldworkorderSyncObj.ApprovedByConsultant = fieldworkorder.ApprovedByConsultant;
					fieldworkorderSyncObj.ApprovedByFarmer = fieldworkorder.ApprovedByFarmer;
					fieldworkorderSyncObj.CancelledByConsultant = fieldworkorder.CancelledByConsultant;
					fieldworkorderSyncObj.CancelledByFarmer = fieldworkorder.CancelledByFarmer;
					fieldworkorderSyncObj.Completed = fieldworkorder.Completed;
					fieldworkorderSyncObj.CompletedWithChanges = fieldworkorder.CompletedWithChanges;
					fieldworkorderSyncObj.CropPlantingID = fieldworkorder.CropPlantingID;
					fieldworkorderSyncObj.Description = fieldworkorder.Description;
					fieldworkorderSyncObj.Notes = fieldworkorder.Notes;
					fieldworkorderSyncObj.WorkOrderDate = fieldworkorder.WorkOrderDate;
					fieldworkorderSyncObj.FarmContactID = fieldworkorder.FarmContactID;
					fieldworkorderSyncObj.Window = fieldworkorder.Window;
					fieldworkorderSyncObj.WindowStart = fieldworkorder.WindowStart;
					fieldworkorderSyncObj.WindowEnd = fieldworkorder.WindowEnd;
					// Acres goes out as text in the invariant culture, and the receiving factories
					// parse it back with double.TryParse in the same culture.
					fieldworkorderSyncObj.Acres = fieldworkorder.Acres.ToString(CultureInfo.InvariantCulture);
					fieldworkorderSyncObj.IsFertilizerWorkOrder = fieldworkorder.IsFertilizerWorkOrder;
					fieldworkorderSyncObj.IsSeedWorkOrder = fieldworkorder.IsSeedWorkOrder;
					fieldworkorderSyncObj.IsFieldWorkWorkOrder = fieldworkorder.IsFieldWorkWorkOrder;
					fieldworkorderSyncObj.IsVariableRateWorkOrder = fieldworkorder.IsVariableRateWorkOrder;
					fieldworkorderSyncObj.IsSprayWorkOrder = fieldworkorder.IsSprayWorkOrder;
					fieldworkorderSyncObj.IsHarvestWorkOrder = fieldworkorder.IsHarvestWorkOrder;
					fieldworkorderSyncObj.IsSoilTestWorkOrder = fieldworkorder.IsSoilTestWorkOrder;
					fieldworkorderSyncObj.IsWeedObservationWorkOrder = fieldworkorder.IsWeedObservationWorkOrder;
					fieldworkorderSyncObj.FieldID = fieldworkorder.FieldID;
					fieldworkorderSyncObj.FieldRegionID = fieldworkorder.FieldRegionID;
					fieldworkorderSyncObj.IsMappingWorkOrder = fieldworkorder.IsMappingWorkOrder;
					fieldworkorderSyncObj.IsReportingWorkOrder = fieldworkorder.IsReportingWorkOrder;
					fieldworkorderSyncObj.Season = fieldworkorder.Season;
					fieldworkorderSyncObj.WorkOrderSubType = fieldworkorder.WorkOrderSubType;
					// The V3 factory also reads CompanyID and WorkOrderSubTypeID1. The two flags
					// after them are read by none of the V1 to V3 factories.
					fieldworkorderSyncObj.CompanyID = fieldworkorder.CompanyID;
					fieldworkorderSyncObj.WorkOrderSubTypeID1 = fieldworkorder.WorkOrderSubTypeID1;
					fieldworkorderSyncObj.IsSwatMapsWorkOrder = fieldworkorder.IsSwatMapsWorkOrder;
					fieldworkorderSyncObj.IsGroundTruthWorkOrder = fieldworkorder.IsGroundTruthWorkOrder;
				}


				o = fieldworkorderSyncObj;

			}
			catch { }

			// Null comes back only when building the payload threw, because the empty catch
			// swallows the exception without logging it.
			return o;
		}

	}
}
