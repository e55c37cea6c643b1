using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a work order priority is inherited from its parent work order.
    /// </summary>
    public static class FieldWorkOrderPriority_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldWorkOrder
        /// </summary>
        /// <param name="fieldworkorderpriority"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldWorkOrderPriority fieldworkorderpriority, Contact contact)
        {
            bool ret = false;
            // The parent work order is loaded from the same database as the priority.
            FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(fieldworkorderpriority.DBInfo, fieldworkorderpriority.FieldWorkOrderID);

            // If the parent row is missing, access is denied without calling the work order check.
            if (fieldWorkOrder.ExistsInDatabase)
            {
                ret = FieldWorkOrder_Manager.UserHasWriteAccess(fieldWorkOrder, contact);
            }

            return ret;
        }
    }

}
