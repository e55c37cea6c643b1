/*
 * Adds a write-access check for FieldLandLocation rows. It returns true only when FieldManager
 * grants the contact write access to the row's parent Field.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldLandLocation_Manager
    {
        public static bool UserHasWriteAccess(this FieldLandLocation fieldlandlocation, Contact contact)
        {
            bool ret = false;

            if (FieldManager.UserHasWriteAccess(new Field(fieldlandlocation.DBInfo, fieldlandlocation.FieldID), contact))
            {
                ret = true;
            }

            return ret;
        }
    }

}
