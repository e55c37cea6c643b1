using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for harvest data is inherited from its parent field operation.
    /// </summary>
    public static class FieldOperationHarvest_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldOperation
        /// </summary>
        /// <param name="fieldoperationharvest"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldOperationHarvest fieldoperationharvest, Contact contact)
        {
            // An empty FieldOperationID leaves this false, so unparented harvest data is never
            // writable.
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldoperationharvest.FieldOperationID != Guid.Empty)
            {
                // Existence is not checked first, so for any non-empty ID the operation check
                // alone decides.
                ret = FieldOperation_Manager.UserHasWriteAccess(new FieldOperation(fieldoperationharvest.DBInfo, fieldoperationharvest.FieldOperationID), contact);
            }

            return ret;
        }
    }

}
