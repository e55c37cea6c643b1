using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for field work on an operation is inherited from that operation.
    /// </summary>
    public static class FieldOperationFieldWork_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldOperation
        /// </summary>
        /// <param name="fieldoperationfieldwork"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldOperationFieldWork fieldoperationfieldwork, Contact contact)
        {
            // An empty FieldOperationID leaves this false, so unparented field work is never
            // writable.
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldoperationfieldwork.FieldOperationID != Guid.Empty)
            {
                // Existence is not checked, so a non-empty ID with no matching row is decided by
                // the operation check.
                ret = FieldOperation_Manager.UserHasWriteAccess(new FieldOperation(fieldoperationfieldwork.DBInfo, fieldoperationfieldwork.FieldOperationID), contact);
            }

            return ret;
        }
    }

}
