/*
 * Decides write access to a map report prescription by loading its parent map report and applying
 * the report's access rule for the contact.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class VariableRateMapReportPrescription_Manager
    {
        public static bool UserHasWriteAccess(this VariableRateMapReportPrescription variableratemapreportprescription,
            Contact contact)
        {
            return new VariableRateMapReport(variableratemapreportprescription.DBInfo,
                variableratemapreportprescription.VariableRateMapReportID).UserHasWriteAccess(contact);
        }
    }
}
