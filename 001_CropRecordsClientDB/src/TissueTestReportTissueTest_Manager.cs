/*
 * Write access on a tissue test report's tissue test row is TissueTestReport_Manager's answer for
 * the report named by TissueTestReportID, built with the row's DBInfo.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class TissueTestReportTissueTest_Manager
    {
        public static bool UserHasWriteAccess(this TissueTestReportTissueTest tissuetestreporttissuetest, Contact contact)
        {
            return TissueTestReport_Manager.UserHasWriteAccess(new TissueTestReport(tissuetestreporttissuetest.DBInfo, tissuetestreporttissuetest.TissueTestReportID), contact);
        }
    }
}
