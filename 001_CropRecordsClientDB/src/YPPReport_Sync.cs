/*
 * Builds the outgoing Obj_YPPReport_V1, at version 1, for a yppreports revision from the local
 * row.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("yppreports")]
    public class YPPReport_Sync : IObj_Sync
    {
        public YPPReport_Sync() : base()
        {
            ObjectName = "yppreport";
            ObjectNamePlural = "yppreports";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // RowID is the Primary Key of the table (yppreportid)
            var dbrowitem = new YPPReport(revision.DBInfo, revision.RowID);
            // Load already keeps the requested id when no row is found; setting it again makes the
            // sent id equal the revision's RowID in every case.
            dbrowitem.YPPReportID = revision.RowID;
            return ToSyncObject(dbrowitem, revision);
        }

        public object? ToSyncObject(YPPReport yppreport, Revision revision)
        {
            object obj = null;
            try
            {
				var yppReportSyncObj = new Obj_YPPReport_V1();
				yppReportSyncObj.YPPReportID = yppreport.YPPReportID;

				//We always send YPPReportID but want the client to delete everything else about the object.
				if (!yppreport.Deleted && !revision.Deleted)
				{
					yppReportSyncObj.YPPReportID = yppreport.YPPReportID;
					yppReportSyncObj.CropPlantingID = yppreport.CropPlantingID;
					yppReportSyncObj.ReportStatus = yppreport.ReportStatus;
				}

				obj = yppReportSyncObj;
            }
            catch
            {
            }

            // Returns null if building the object throws; when the row or the revision is deleted,
            // only the id has been copied.
            return obj;
        }
    }
}
