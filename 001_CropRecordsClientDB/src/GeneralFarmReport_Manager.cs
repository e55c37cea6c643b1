/*
 * Adds extension methods on GeneralFarmReport for storing report data and checking write access.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    public static class GeneralFarmReport_Manager
    {
        public static void SetReportData(this GeneralFarmReport generalFarmReport, IGeneralFarmReport_Data ReportData)
        {
            if(ReportData is GeneralFarmReport_Data_V1 data_V1)
            {
                generalFarmReport.ReportDataVersion = "1.0.0.0";
                generalFarmReport.ReportDataJSON = ReportData.ToJson();
            }
        }

        /// <summary>
        /// Write access follows the report's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this GeneralFarmReport generalfarmreport, Contact contact)
        {
            return Farm_Manager.UserHasWriteAccess(generalfarmreport.Farm, contact);
        }
    }
}
