/*
 * Gives FieldOperationMappingData rows the write rule of their parent FieldOperation. A row whose
 * FieldOperationID is Guid.Empty is never writable.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldOperationMappingData_Manager
    {
        public static bool UserHasWriteAccess(this FieldOperationMappingData fieldoperationmappingdata, Contact contact)
        {
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldoperationmappingdata.FieldOperationID != Guid.Empty)
            {
                // The parent is built from the row's DBInfo and id, and the manager's verdict is
                // passed straight back.
                ret = FieldOperation_Manager.UserHasWriteAccess(new FieldOperation(fieldoperationmappingdata.DBInfo, fieldoperationmappingdata.FieldOperationID), contact);
            }

            return ret;
        }
    }

}
