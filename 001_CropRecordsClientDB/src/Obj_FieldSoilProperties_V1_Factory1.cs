/*
 * Adds a write-access check on FieldMap rows, granting it only when FieldManager allows the
 * contact to write the row's parent Field.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldSoilProperties_Manager
    {
        public static bool UserHasWriteAccess(this FieldMap fieldmap, Contact contact)
        {
            bool ret = false;

            if (FieldManager.UserHasWriteAccess(new Field(fieldmap.DBInfo, fieldmap.FieldID), contact))
            {
                ret = true;
            }

            return ret;
        }
    }

}
