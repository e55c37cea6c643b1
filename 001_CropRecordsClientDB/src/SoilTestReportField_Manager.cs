/*
 * Write access on a soil test report field is SoilTestReport_Manager's answer for the report named
 * by SoilTestReportID, built with the row's DBInfo.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class SoilTestReportField_Manager
    {
        public static bool UserHasWriteAccess(this SoilTestReportField soiltestreportfield, Contact contact)
        {
            return SoilTestReport_Manager.UserHasWriteAccess(new SoilTestReport(soiltestreportfield.DBInfo, soiltestreportfield.SoilTestReportID), contact);
        }
    }
}
