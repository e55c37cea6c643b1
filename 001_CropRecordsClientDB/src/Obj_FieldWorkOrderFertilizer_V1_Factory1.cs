using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a work order fertilizer entry is inherited from its parent work order.
    /// </summary>
    public static class FieldWorkOrderFertilizer_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldWorkOrder
        /// </summary>
        /// <param name="fieldworkorderfertilizer"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldWorkOrderFertilizer fieldworkorderfertilizer, Contact contact)
        {
            bool ret = false;
            // The parent work order is loaded from the same database as the entry.
            FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(fieldworkorderfertilizer.DBInfo, fieldworkorderfertilizer.FieldWorkOrderID);

            // If the parent work order does not exist, access stays false, so orphaned entries are
            // never writable.
            if (fieldWorkOrder.ExistsInDatabase)
            {
                ret = FieldWorkOrder_Manager.UserHasWriteAccess(fieldWorkOrder, contact);
            }

            return ret;
        }
    }

}
