/*
 * Builds the version 1 sync object for a bay map report revision. GetSyncObject loads the report
 * by the revision's RowID and hands it to ToSyncObject, which copies the fields into
 * Obj_BayMapReports_V1.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("baymapreports")]
    public class BayMapReport_Sync : IObj_Sync
    {
        public BayMapReport_Sync()
        {
            this.ObjectName = "baymapreport";
            this.ObjectNamePlural = "baymapreports";
            this.LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            BayMapReport baymap = new BayMapReport(revision.DBInfo, revision.RowID);
            // Load clears the ID when no row exists, so it is restored here to keep the revision's
            // RowID in the output.
            baymap.BayMapReportID = revision.RowID;
            return ToSyncObject(baymap, revision);
        }

        public object ToSyncObject(BayMapReport baymap, Revision revision)
        {
            // Stays null if building the object throws, since the exception is swallowed.
            object returnObject = null;
            try
            {
                Obj_BayMapReports_V1 retrieveobj = new Obj_BayMapReports_V1();
                retrieveobj.BayMapReportID = baymap.BayMapReportID;
                // If either the report or the revision is deleted, only the ID is copied and the
                // other fields keep the object's defaults.
                if (!(baymap.Deleted || revision.Deleted))
                {
                    retrieveobj.Description = baymap.Description;
                    retrieveobj.FarmID = baymap.FarmID;
                    retrieveobj.FarmContactID = baymap.FarmContactID;
                    retrieveobj.ReportDateTicks = baymap.ReportDateTicks;
                }
                returnObject = retrieveobj;
            }
            catch
            {

            }
            return returnObject;
        }
    }

}
