/*
 * Write access on a variable rate map report file is VariableRateMapReport_Manager's answer for
 * the report named by VariableRateMapReportID, built with the file's DBInfo.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class VariableRateMapReportFile_Manager
    {
        public static bool UserHasWriteAccess(this VariableRateMapReportFile variableratemapreportfile, Contact contact)
        {
            return VariableRateMapReport_Manager.UserHasWriteAccess(new VariableRateMapReport(variableratemapreportfile.DBInfo, variableratemapreportfile.VariableRateMapReportID), contact);
        }
    }
}
