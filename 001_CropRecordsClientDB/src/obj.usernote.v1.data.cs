/*
 * Write-access extension for UserNote rows; it returns true for any user ID without reading the
 * row.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{

    public static class UserNote_Manager
    {
        public static bool UserHasWriteAccess(this UserNote usernote, Guid UserID)
        {
            return true;
        }
    }
}
