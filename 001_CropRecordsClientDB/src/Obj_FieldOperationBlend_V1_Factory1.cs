using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a blend is inherited from its parent field operation.
    /// </summary>
    public static class FieldOperationBlend_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldOperation
        /// </summary>
        /// <param name="fieldoperationblend"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldOperationBlend fieldoperationblend, Contact contact)
        {
            bool ret = false;
            // The parent is loaded by ID from the same database as the blend.
            var fieldOperation = new FieldOperation(fieldoperationblend.DBInfo, fieldoperationblend.FieldOperationID);

            // If the parent row is missing, the result stays false, so an orphaned blend is never
            // writable.
            if (fieldOperation.ExistsInDatabase)
            {
                ret = FieldOperation_Manager.UserHasWriteAccess(fieldOperation, contact);
            }

            return ret;
        }
    }

}
