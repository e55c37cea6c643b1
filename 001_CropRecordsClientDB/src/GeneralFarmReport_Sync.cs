/*
 * Turns a stored generalfarmreports row into the version 1 sync object for a revision:
 * GetSyncObject builds the report from the revision's row ID and passes it to ToSyncObject. The ID
 * is always copied, but the farm, contact, description, crop year, date and versioned report JSON
 * are copied only when neither the row nor the revision is deleted.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL.Sync;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("generalfarmreports")]
    public class GeneralFarmReport_Sync : IObj_Sync
    {
        public GeneralFarmReport_Sync()
        {
            ObjectName = "generalfarmreport";
            ObjectNamePlural = "generalfarmreports";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            GeneralFarmReport? generalfarmreport = new(revision.DBInfo, revision.RowID);
            // The ID is set from the revision after construction, so the sync object carries it
            // whatever the constructor found.
            generalfarmreport.GeneralFarmReportID = revision.RowID;
            return ToSyncObject(generalfarmreport, revision);
        }

        public object ToSyncObject(GeneralFarmReport generalfarmreport, Revision revision)
        {
            object GeneralFarmReportSyncObject1 = null;
            try
            {

                Obj_GeneralFarmReport_V1 GeneralFarmReportSyncObject = new()
                {
                    GeneralFarmReportID = generalfarmreport.GeneralFarmReportID,
                };

                if (generalfarmreport.Deleted == false && revision.Deleted == false)
                {

                    GeneralFarmReportSyncObject.FarmContactID = generalfarmreport.FarmContactID;
                    GeneralFarmReportSyncObject.ReportDataJSON = generalfarmreport.ReportDataJSON;
                    GeneralFarmReportSyncObject.Description = generalfarmreport.Description;
                    GeneralFarmReportSyncObject.ReportDataVersion = generalfarmreport.ReportDataVersion;
                    // CropYear is converted with ToString, so the receiver gets it as text.
                    GeneralFarmReportSyncObject.CropYear = generalfarmreport.CropYear.ToString();
                    GeneralFarmReportSyncObject.FarmID = generalfarmreport.FarmID;
                    GeneralFarmReportSyncObject.ReportDate = generalfarmreport.ReportDate;
                }
                GeneralFarmReportSyncObject1 = GeneralFarmReportSyncObject;
            }
            catch { }
            // Exceptions are swallowed, so a failure returns null instead of a sync object.
            return GeneralFarmReportSyncObject1;
        }
    }
}
