/*
 * Builds the outgoing version-3 sync object for a soil-test revision from the row stored locally.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	#region Class
	[Attribute_SyncObjectName_Revision("fieldworkordersoiltests")]
	public class FieldWorkOrderSoilTest_Sync : IObj_Sync
	{
		public FieldWorkOrderSoilTest_Sync() : base() {
			this.ObjectName = "fieldworkordersoiltest";
			this.ObjectNamePlural = "fieldworkordersoiltests";
			// Matches the Obj_FieldWorkOrderSoilTest_V3 type that ToSyncObject builds.
			this.LatestVersion = 3;
		}

		protected override object GetSyncObject(Revision revision)
		{
			var row = new FieldWorkOrderSoilTest(revision.DBInfo, revision.RowID);
			// Set after loading because Load clears the ID when the row is missing; this keeps the
			// revision's ID on the sync object.
			row.FieldWorkOrderSoilTestID = revision.RowID;
			return ToSyncObject(row, revision);
		}

		public object ToSyncObject(FieldWorkOrderSoilTest fieldworkordersoiltest, Revision revision)
		{
			object processingObject = null;
			try {
				Obj_FieldWorkOrderSoilTest_V3 dataObject = new Obj_FieldWorkOrderSoilTest_V3 ();
				dataObject.FieldWorkOrderSoilTestID = fieldworkordersoiltest.FieldWorkOrderSoilTestID;
				// A deleted row or a deleted revision sends only the ID, with the other fields
				// left at their defaults.
				if (fieldworkordersoiltest.Deleted == false && revision.Deleted == false)
				{
					dataObject.FieldWorkOrderID = fieldworkordersoiltest.FieldWorkOrderID;
					dataObject.Package = fieldworkordersoiltest.Package;
					dataObject.LabPriority = fieldworkordersoiltest.LabPriority;
					dataObject.NumberOfDepths = fieldworkordersoiltest.NumberOfDepths;
					dataObject.SampleType = fieldworkordersoiltest.SampleType;
					dataObject.SettingsJson = fieldworkordersoiltest.SettingsJson;
				}
				processingObject = dataObject;
			}
			catch {
			}
			// Returns null when building the object threw, since the catch above swallows the
			// exception.
			return processingObject;
		}
	}
	#endregion
}
