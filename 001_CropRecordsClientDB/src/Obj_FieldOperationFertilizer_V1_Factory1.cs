using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a fertilizer entry on a field operation is inherited from that operation.
    /// </summary>
    public static class FieldOperationFertilizer_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldOperation
        /// </summary>
        /// <param name="fieldoperationfertilizer"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldOperationFertilizer fieldoperationfertilizer, Contact contact)
        {
            bool ret = false;
            // The parent operation is loaded from the same database as the entry.
            var fieldOperation = new FieldOperation(fieldoperationfertilizer.DBInfo, fieldoperationfertilizer.FieldOperationID);

            // If the parent row is missing, access is denied rather than passed on to the
            // operation check.
            if (fieldOperation.ExistsInDatabase)
            {
                ret = FieldOperation_Manager.UserHasWriteAccess(fieldOperation, contact);
            }

            return ret;
        }
    }

}
