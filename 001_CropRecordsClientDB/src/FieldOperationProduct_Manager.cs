/*
 * Write access on a field operation product comes from its parent field operation. That operation
 * is rebuilt from the product's DBInfo and FieldOperationID and checked by FieldOperation_Manager.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FieldOperationProduct_Manager
    {
        public static bool UserHasWriteAccess(this FieldOperationProduct fieldoperationproduct, Contact contact)
        {
            bool rv = false;

            FieldOperation fo = new FieldOperation(fieldoperationproduct.DBInfo, fieldoperationproduct.FieldOperationID);

            // A parent operation missing from the database gives false.
            if (fo.ExistsInDatabase)
                rv = FieldOperation_Manager.UserHasWriteAccess(fo, contact);

            return rv;
        }
    }
}
