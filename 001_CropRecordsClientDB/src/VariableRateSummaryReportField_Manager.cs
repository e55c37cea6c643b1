/*
 * Write access on a variable rate summary report field is VariableRateSummaryReport_Manager's
 * answer for the report named by VariableRateSummaryReportID, built with the row's DBInfo.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class VariableRateSummaryReportField_Manager
    {
        public static bool UserHasWriteAccess(this VariableRateSummaryReportField variableratesummaryreportfield, Contact contact)
        {
            return VariableRateSummaryReport_Manager.UserHasWriteAccess(new VariableRateSummaryReport(variableratesummaryreportfield.DBInfo, variableratesummaryreportfield.VariableRateSummaryReportID), contact);
        }
    }
}
