/*
 * Turns a revision of an adjacent crop report row into a version 1 sync object, registered under
 * the adjacentcropreports name by its attribute.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("adjacentcropreports")]
	public class AdjacentCropReport_Sync : IObj_Sync
	{
		public AdjacentCropReport_Sync()
		{
			ObjectName = "adjacentcropreport";
			ObjectNamePlural = "adjacentcropreports";
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			AdjacentCropReport adjacentcropreport = new AdjacentCropReport(revision.DBInfo, revision.RowID);
			// The ID is set from the revision after construction, so the sync object carries the
			// revision's key whatever the load produced.
			adjacentcropreport.AdjacentCropReportID = revision.RowID;
			return ToSyncObject(adjacentcropreport, revision);
		}

		public object ToSyncObject(AdjacentCropReport adjacentcropreport, Revision revision)
		{
			object retobject = null;
			try
			{

				Obj_AdjacentCropReport_V1 syncobj = new Obj_AdjacentCropReport_V1();
				syncobj.AdjacentCropReportID = adjacentcropreport.AdjacentCropReportID;
				// A deleted row or deleted revision sends only the ID; the report data, filter,
				// version, year, farm, contact and date stay unset.
				if (adjacentcropreport.Deleted == false && revision.Deleted == false)
				{					
					syncobj.FarmContactID = adjacentcropreport.FarmContactID;
					syncobj.ReportDataJSON = adjacentcropreport.ReportDataJSON;
					syncobj.CropFilter = adjacentcropreport.CropFilter;
					syncobj.ReportDataVersion = adjacentcropreport.ReportDataVersion;
					// CropYear is sent as its string form.
					syncobj.CropYear = adjacentcropreport.CropYear.ToString();
					syncobj.FarmID = adjacentcropreport.FarmID;
					syncobj.ReportDate = adjacentcropreport.ReportDate;
				}
				retobject = syncobj;
			}
			catch
			{

			}
			// Exceptions inside the try are swallowed, and null is returned.
			return retobject;
		}
	}
}
