/*
 * Gives FieldOperationGroundTruthData rows the same write rule as their parent FieldOperation.
 * When the parent id is Guid.Empty, the check returns false.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class FieldOperationGroundTruthData_Manager
    {
        public static bool UserHasWriteAccess(this FieldOperationGroundTruthData fieldOperationGroundTruthData, Contact contact)
        {
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldOperationGroundTruthData.FieldOperationID != Guid.Empty)
            {
                // The parent is built with this row's DBInfo, and FieldOperation_Manager's answer
                // is returned unchanged.
                ret = FieldOperation_Manager.UserHasWriteAccess(new FieldOperation(fieldOperationGroundTruthData.DBInfo, fieldOperationGroundTruthData.FieldOperationID), contact);
            }

            return ret;
        }
    }

}
