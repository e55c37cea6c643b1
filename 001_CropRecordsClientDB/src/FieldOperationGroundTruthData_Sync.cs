/*
 * Turns a stored ground-truth row into the version 1 object sent with an outgoing revision.
 * GetSyncObject loads the row named by the revision and passes it to ToSyncObject, which always
 * copies the key but copies the data fields only for a live record.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldoperationgroundtruthdata")]

    public class FieldOperationGroundTruthData_Sync : IObj_Sync
	{
		public FieldOperationGroundTruthData_Sync()
		{
			this.ObjectName = "fieldoperationgroundtruthdata";
			this.ObjectNamePlural = "fieldoperationgroundtruthdata";
			// Version 1 is the only payload shape built here,
			// Obj_FieldOperationGroundTruthData_V1.
			this.LatestVersion = 1;
		}

		#region override base class methods

		protected override object? GetSyncObject(Revision revision)
		{
			var fieldOperationGroundTruthData = new FieldOperationGroundTruthData(revision.DBInfo, revision.RowID);
			// Load clears the ID when no row matches, so it is set again here; even a missing row
			// then yields a sync object carrying the revision's ID.
			fieldOperationGroundTruthData.FieldOperationID = revision.RowID;
			return ToSyncObject(fieldOperationGroundTruthData, revision);
		}


		#endregion

		#region ToSyncObject methods
		public object? ToSyncObject(FieldOperationGroundTruthData fieldOperationGroundTruthData, Revision revision)
		{
			object? newTObj = null;
	
			try{ 
				var fieldOperationGroundTruthDataSV = new Obj_FieldOperationGroundTruthData_V1();
				fieldOperationGroundTruthDataSV.FieldOperationID = fieldOperationGroundTruthData.FieldOperationID;
				// If either the row or the revision is deleted, only the ID is sent, and the other
				// fields keep the V1 object's defaults.
				if (!fieldOperationGroundTruthData.Deleted && !revision.Deleted)
				{
					fieldOperationGroundTruthDataSV.SelectedMapFileSyncTopicHistoryID = fieldOperationGroundTruthData.SelectedMapFileSyncTopicHistoryID;
					fieldOperationGroundTruthDataSV.SelectedMap= fieldOperationGroundTruthData.SelectedMap;
					fieldOperationGroundTruthDataSV.PercentCorrect= fieldOperationGroundTruthData.PercentCorrect;

				}
				newTObj = fieldOperationGroundTruthDataSV;				
			}
			catch { }
			// newTObj stays null if anything in the try block threw, so the caller gets null
			// rather than an exception.
			return newTObj;
		}
		#endregion


	}
}
