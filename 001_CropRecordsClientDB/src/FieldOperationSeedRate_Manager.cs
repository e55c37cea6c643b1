/*
 * Inherits write access on a field operation seed rate from its parent field operation, built from
 * the row's DBInfo and FieldOperationID.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FieldOperationSeedRate_Manager
    {
        public static bool UserHasWriteAccess(this FieldOperationSeedRate fieldoperationseedrate, Contact contact)
        {
            bool rv = false;

            FieldOperation fieldoperation = new FieldOperation(fieldoperationseedrate.DBInfo, fieldoperationseedrate.FieldOperationID);

            // If that operation is not in the database, the result stays false and
            // FieldOperation_Manager is never asked.
            if (fieldoperation.ExistsInDatabase)
                rv = FieldOperation_Manager.UserHasWriteAccess(fieldoperation, contact);

            return rv;
        }
    }
}
