/*
 * Adds a write-access check for FieldOwner rows. It returns true only when FieldManager allows the
 * contact to write the row's parent Field.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldOwner_Manager
    {
        public static bool UserHasWriteAccess(this FieldOwner fieldowner, Contact contact)
        {
            bool ret = false;

            if (FieldManager.UserHasWriteAccess(new Field(fieldowner.DBInfo, fieldowner.FieldID), contact))
            {
                ret = true;
            }

            return ret;
        }
    }

}
