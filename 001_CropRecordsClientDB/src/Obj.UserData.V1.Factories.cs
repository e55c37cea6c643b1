/*
 * Extension method that answers write access for a UserData row; it returns false for any user ID
 * and reads nothing from the row.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{

    public static class UserData_Manager
    {
        public static bool UserHasWriteAccess(this UserData userdata, Guid UserID)
        {
            bool ret = false;
            return ret;
        }
    }
}
