/*
 * Builds the outgoing sync payload for a vrcalcs revision: GetSyncObject loads the VRCalc named by
 * the revision and ToSyncObject copies it into an Obj_VRCalc_V1, sending only the ID when the row
 * or the revision is deleted.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("vrcalcs")]
	public class VRCalc_Sync : IObj_Sync
	{
		public VRCalc_Sync()
		{
			ObjectName = "vrcalc";
			ObjectNamePlural = "vrcalcs";

			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			VRCalc vrcalc = new VRCalc(revision.DBInfo, revision.RowID);
			// Load clears VRCalcID when no row is found, so it is set again to keep the payload's
			// ID.
			vrcalc.VRCalcID = revision.RowID;
			return ToSyncObject(vrcalc, revision);
		}

		public object ToSyncObject(VRCalc vrcalc, Revision revision)
		{
			object ret = null;

			try
			{
				Obj_VRCalc_V1 obj = new Obj_VRCalc_V1();

				obj.VRCalcID = vrcalc.VRCalcID;
				if (!vrcalc.Deleted && !revision.Deleted)
				{
					obj.VariableRatePrescriptionID = vrcalc.VariableRatePrescriptionID;
					obj.FarmContactID = vrcalc.FarmContactID;
					obj.DateCreatedTicks = vrcalc.DateCreatedTicks;
					obj.VRCalcJson = vrcalc.VRCalcJson;
					obj.VRCalcJsonVersion = vrcalc.VRCalcJsonVersion;
					obj.FarmID = vrcalc.FarmID;
					obj.FieldID = vrcalc.FieldID;
					obj.CropPlantingID = vrcalc.CropPlantingID;
					obj.Description = vrcalc.Description;
					obj.VRCalcBatchID = vrcalc.VRCalcBatchID;
				}

				ret = obj;
			}
			catch
			{
			}

			// Stays null if building the object threw.
			return ret;
		}
	}
}
