/*
 * Lets a contact write a FieldRegion row exactly when FieldManager allows writing its parent
 * Field.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldRegion_Manager
    {
        public static bool UserHasWriteAccess(this FieldRegion fieldregion, Contact contact)
        {
            return FieldManager.UserHasWriteAccess(new Field(fieldregion.DBInfo, fieldregion.FieldID), contact);
        }
    }

}
