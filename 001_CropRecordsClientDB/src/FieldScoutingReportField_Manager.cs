/*
 * Write access on a scouting report field row follows its Field: FieldManager's answer for the
 * Field built from the row's DBInfo and FieldID is returned unchanged.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FieldScoutingReportField_Manager
    {
        public static bool UserHasWriteAccess(this FieldScoutingReportField fieldscoutingreportfield, Contact contact)
        {
            bool rv = false;

            Field field = new Field(fieldscoutingreportfield.DBInfo, fieldscoutingreportfield.FieldID);

            if (FieldManager.UserHasWriteAccess(field, contact))
                rv = true;

            return rv;
        }
    }
}
