/*
 * Inherits write access on a field work order seed rate from the parent work order named by
 * FieldWorkOrderID, as judged by FieldWorkOrder_Manager.
 */
using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FieldWorkOrderSeedRate_Manager
    {
        public static bool UserHasWriteAccess(this FieldWorkOrderSeedRate fieldworkorderseedrate, Contact contact)
        {
            bool rv = false;

            FieldWorkOrder fieldworkorder = new FieldWorkOrder(fieldworkorderseedrate.DBInfo, fieldworkorderseedrate.FieldWorkOrderID);

            // When that work order is not in the database, false is returned without asking
            // FieldWorkOrder_Manager.
            if (fieldworkorder.ExistsInDatabase)
                rv = FieldWorkOrder_Manager.UserHasWriteAccess(fieldworkorder, contact);

            return rv;
        }
    }
}
