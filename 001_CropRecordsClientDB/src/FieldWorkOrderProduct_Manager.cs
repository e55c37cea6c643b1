/*
 * Write access on a field work order product comes from its parent work order. That work order is
 * rebuilt from the row's DBInfo and FieldWorkOrderID and checked by FieldWorkOrder_Manager.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FieldWorkOrderProduct_Manager
    {
        public static bool UserHasWriteAccess(this FieldWorkOrderProduct fieldworkorderproduct, Contact contact)
        {
            bool rv = false;

            FieldWorkOrder fwo = new FieldWorkOrder(fieldworkorderproduct.DBInfo, fieldworkorderproduct.FieldWorkOrderID);

            // A work order missing from the database yields false.
            if (fwo.ExistsInDatabase)
                rv = FieldWorkOrder_Manager.UserHasWriteAccess(fwo, contact);

            return rv;
        }
    }
}
