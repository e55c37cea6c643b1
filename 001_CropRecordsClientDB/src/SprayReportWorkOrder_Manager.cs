/*
 * Write access on a spray report work order is SprayReport_Manager's answer for the spray report
 * named by SprayReportID, built with the same DBInfo.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class SprayReportWorkOrder_Manager
    {
        public static bool UserHasWriteAccess(this SprayReportWorkOrder sprayreportworkorder, Contact contact)
        {
            return SprayReport_Manager.UserHasWriteAccess(new SprayReport(sprayreportworkorder.DBInfo, sprayreportworkorder.SprayReportID), contact);
        }
    }
}
