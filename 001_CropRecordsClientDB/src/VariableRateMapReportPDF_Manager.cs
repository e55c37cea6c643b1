/*
 * Write access on a variable rate map report PDF is decided by Farm_Manager for the PDF's Farm.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class VariableRateMapReportPDF_Manager
    {
        public static bool UserHasWriteAccess(this VariableRateMapReportPDF sprayreport, Contact contact)
        {
            return Farm_Manager.UserHasWriteAccess(sprayreport.Farm, contact);
        }
    }
}
