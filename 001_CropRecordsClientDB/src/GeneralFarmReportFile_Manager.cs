/*
 * Write access on a general farm report file is whatever GeneralFarmReport_Manager returns for the
 * report named by GeneralFarmReportID, built with the file's DBInfo.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class GeneralFarmReportFile_Manager
    {
        public static bool UserHasWriteAccess(this GeneralFarmReportFile generalfarmreportfile, Contact contact)
        {
            return GeneralFarmReport_Manager.UserHasWriteAccess(new GeneralFarmReport(generalfarmreportfile.DBInfo, generalfarmreportfile.GeneralFarmReportID), contact);
        }
    }
}
