/*
 * Builds the version 1 payload for outgoing mapping-data revisions. GetSyncObject loads the row
 * for the revision's RowID, and ToSyncObject copies it into an Obj_FieldOperationMappingData_V1.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("fieldoperationmappingdata")]

    public class FieldOperationMappingData_Sync : IObj_Sync
	{
		public FieldOperationMappingData_Sync()
		{
			this.ObjectName = "fieldoperationmappingdata";
			this.ObjectNamePlural = "fieldoperationmappingdata";
			this.LatestVersion = 1;
		}

		#region override base class methods

		protected override object? GetSyncObject(Revision revision)
		{
			var fieldOperationMappingData = new FieldOperationMappingData(revision.DBInfo, revision.RowID);
			// Load empties the ID when no row is found, so it is restored from the revision before
			// conversion.
			fieldOperationMappingData.FieldOperationID = revision.RowID;
			return ToSyncObject(fieldOperationMappingData, revision);
		}


		#endregion

		#region ToSyncObject methods
		public object? ToSyncObject(FieldOperationMappingData fieldoperationmappingdata, Revision revision)
		{
			object? newTObj = null;
	
			try{ 
				var fieldoperationmappingdataSV = new Obj_FieldOperationMappingData_V1();
				fieldoperationmappingdataSV.FieldOperationID = fieldoperationmappingdata.FieldOperationID;
				// A deleted row or a deleted revision sends only the key; both text fields stay at
				// the V1 object's defaults.
				if (!fieldoperationmappingdata.Deleted && !revision.Deleted) 
				{
				fieldoperationmappingdataSV.LorbeBexName = fieldoperationmappingdata.LorbeBexName;
				fieldoperationmappingdataSV.ElevationSource = fieldoperationmappingdata.ElevationSource;

				}				
				newTObj = fieldoperationmappingdataSV;				
			}
			catch { }
			// Null when anything in the try block threw; the exception itself is discarded.
			return newTObj;
		}
		#endregion


	}
}
