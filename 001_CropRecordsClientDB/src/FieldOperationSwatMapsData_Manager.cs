/*
 * Grants write access to a FieldOperationSwatMapsData row only through the write check of its
 * parent FieldOperation.
 */
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public static class FieldOperationSwatMapsData_Manager
    {
        public static bool UserHasWriteAccess(this FieldOperationSwatMapsData fieldoperationswatmapsdata, Contact contact)
        {
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldoperationswatmapsdata.FieldOperationID != Guid.Empty)
            {
                // The parent is built from this row's DBInfo and FieldOperationID, so an empty id
                // returns false with no lookup at all.
                ret = FieldOperation_Manager.UserHasWriteAccess(new FieldOperation(fieldoperationswatmapsdata.DBInfo, fieldoperationswatmapsdata.FieldOperationID), contact);
            }

            return ret;
        }
    }
}
