/*
 * Builds the version-1 sync object for a map-3D report named by a revision. GetSyncObject loads
 * the report by the revision's row ID, then ToSyncObject copies its ID and, for live records, its
 * descriptive fields. Any exception while building leaves the returned object null.
 */
using Newtonsoft.Json;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("map3dreports")]
    public class Map3DReport_Sync: IObj_Sync
    {
        public Map3DReport_Sync()
        {
            ObjectName = "map3dreport";
            ObjectNamePlural = "map3dreports";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            var map3DReport = new Map3DReport(revision.DBInfo, revision.RowID);

            map3DReport.Map3DReportID = revision.RowID;//load may not have loaded it from the update

            return ToSyncObject(map3DReport, revision);
        }
        public object ToSyncObject(Map3DReport map3DReport, Revision revision)
        {
            object retObject = null;

            try
            {
                var obj = new Obj_Map3DReports_V1();
                obj.Map3DReportID = map3DReport.Map3DReportID;

                // A deleted report or a deletion revision is sent with only its ID, so
                // Description, FarmID, FarmContactID and ReportDateTicks keep the new object's
                // defaults.
                if ((map3DReport.Deleted == false) && (revision.Deleted == false))
                {
                    obj.Description = map3DReport.Description;
                    obj.FarmID = map3DReport.FarmID;
                    obj.FarmContactID = map3DReport.FarmContactID;
                    obj.ReportDateTicks = map3DReport.ReportDateTicks;
                }
                retObject = obj;
            }
            catch { }

            return retObject;
        }
    }
    
}
