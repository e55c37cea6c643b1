/*
 * Turns a revision of an adjacent crop report PDF row into a version 1 sync object, registered
 * under the adjacentcropreportpdfs name by its attribute.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("adjacentcropreportpdfs")]
	public class AdjacentCropReportPDF_Sync : IObj_Sync
	{
		public AdjacentCropReportPDF_Sync()
		{
			ObjectName = "adjacentcropreportpdf";
			ObjectNamePlural = "adjacentcropreportpdfs";
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			AdjacentCropReportPDF sprayreport = new AdjacentCropReportPDF(revision.DBInfo, revision.RowID);
			// Load clears the key when no row is found, so the revision's RowID is written back to
			// keep the ID in the sync object.
			sprayreport.AdjacentCropReportPDFID = revision.RowID;
			return ToSyncObject(sprayreport, revision);
		}

		public object ToSyncObject(AdjacentCropReportPDF sprayreport, Revision revision)
		{
			object retobject = null;
			try
			{

				Obj_AdjacentCropReportPDF_V1 syncobj = new Obj_AdjacentCropReportPDF_V1();
				syncobj.AdjacentCropReportPDFID = sprayreport.AdjacentCropReportPDFID;
				// When the row or the revision is deleted, only the ID is filled in and the other
				// fields keep their defaults.
				if (sprayreport.Deleted == false && revision.Deleted == false)
				{					
					syncobj.AdjacentCropReportID = sprayreport.AdjacentCropReportID;
					syncobj.ReportDate = sprayreport.ReportDate;
					syncobj.FileReferenceID = sprayreport.FileReferenceID;
					syncobj.FarmContactID = sprayreport.FarmContactID;
					syncobj.FarmID = sprayreport.FarmID;
				}
				retobject = syncobj;
			}
			catch
			{

			}
			// An exception inside the try leaves this null, so the caller receives null.
			return retobject;
		}
	}
}
