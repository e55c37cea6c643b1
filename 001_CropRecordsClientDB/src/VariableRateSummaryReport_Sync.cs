/*
 * Builds the version-1 outgoing sync object for a variableratesummaryreports revision.
 * GetSyncObject loads the report named by the revision's RowID, and ToSyncObject copies the report
 * ID. It also copies the farm, contact, date, description and report data, but only when neither
 * the report nor the revision is deleted.
 */
using System;

using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("variableratesummaryreports")]
    public class VariableRateSummaryReport_Sync : IObj_Sync
    {
        public VariableRateSummaryReport_Sync()
        {
            ObjectName = "variableratesummaryreport";
            ObjectNamePlural = "variableratesummaryreports";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            //Get Object that revision pertains to
            VariableRateSummaryReport variableratesummaryreport = new VariableRateSummaryReport(revision.DBInfo, revision.RowID);
            // Set again after loading so the sync object carries the revision's ID even if the row
            // could not be loaded.
            variableratesummaryreport.VariableRateSummaryReportID = revision.RowID;
            return ToSyncObject(variableratesummaryreport, revision);
        }
        public object ToSyncObject(VariableRateSummaryReport variableratesummaryreport, Revision revision)
        {
            object SyncObject = null;
            try
            {
                Obj_VariableRateSummaryReport_V1 variableratesummaryreport_V1 = new Obj_VariableRateSummaryReport_V1();
                variableratesummaryreport_V1.VariableRateSummaryReportID = variableratesummaryreport.VariableRateSummaryReportID;
                // A deleted report is sent with only its ID; every other field keeps the V1
                // object's default.
                if (variableratesummaryreport.Deleted || revision.Deleted)
                {
                    //skip
                }
                else
                {
                    variableratesummaryreport_V1.FarmContactID=variableratesummaryreport.FarmContactID;
// The report data JSON and its version string are sent together so the receiver gets both.
variableratesummaryreport_V1.ReportDataJSON=variableratesummaryreport.ReportDataJSON;
variableratesummaryreport_V1.Description=variableratesummaryreport.Description;
variableratesummaryreport_V1.ReportDataVersion=variableratesummaryreport.ReportDataVersion;
variableratesummaryreport_V1.FarmID=variableratesummaryreport.FarmID;
variableratesummaryreport_V1.ReportDate=variableratesummaryreport.ReportDate;

                }
                SyncObject = variableratesummaryreport_V1;
            }
            catch
            {

            }
            // Null when copying threw, because the empty catch leaves SyncObject unassigned.
            return (SyncObject);
        }
    }
}
