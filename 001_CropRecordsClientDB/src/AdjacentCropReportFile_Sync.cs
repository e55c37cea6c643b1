/*
 * Turns a revision of an adjacent crop report file row into a version 1 sync object, registered
 * under the adjacentcropreportfiles name by its attribute.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("adjacentcropreportfiles")]
	public class AdjacentCropReportFile_Sync : IObj_Sync
	{
		public AdjacentCropReportFile_Sync()
		{
			ObjectName = "adjacentcropreportfile";
			ObjectNamePlural = "adjacentcropreportfiles";
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			AdjacentCropReportFile adjacentcropreportfile = new AdjacentCropReportFile(revision.DBInfo, revision.RowID);
			// Load resets the ID to Guid.Empty when no row is found, so it is set again from the
			// revision to keep the key in the sync object.
			adjacentcropreportfile.AdjacentCropReportFileID = revision.RowID;
			return ToSyncObject(adjacentcropreportfile, revision);
		}

		public object ToSyncObject(AdjacentCropReportFile adjacentcropreportfile, Revision revision)
		{
			object retobject = null;
			try
			{

				Obj_AdjacentCropReportFile_V1 syncobj = new Obj_AdjacentCropReportFile_V1();
				syncobj.AdjacentCropReportFileID = adjacentcropreportfile.AdjacentCropReportFileID;
				// For a deleted row or a deleted revision, only the ID is sent; the other fields
				// stay at their defaults.
				if (adjacentcropreportfile.Deleted == false && revision.Deleted == false)
				{					
					syncobj.FileReferenceID = adjacentcropreportfile.FileReferenceID;
					syncobj.AdjacentCropReportID = adjacentcropreportfile.AdjacentCropReportID;
				}
				retobject = syncobj;
			}
			catch
			{

			}
			// Any exception leaves retobject null, so the caller receives null.
			return retobject;
		}
	}
}
