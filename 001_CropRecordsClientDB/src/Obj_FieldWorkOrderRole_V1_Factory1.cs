using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a work order role is inherited from its parent work order.
    /// </summary>
    public static class FieldWorkOrderRole_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldWorkOrder
        /// </summary>
        /// <param name="fieldworkorderrole"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldWorkOrderRole fieldworkorderrole, Contact contact)
        {
            bool ret = false;
            // The parent work order is loaded from the same database as the role.
            FieldWorkOrder fieldWorkOrder = new FieldWorkOrder(fieldworkorderrole.DBInfo, fieldworkorderrole.FieldWorkOrderID);

            // If the parent row is missing, the result stays false, so an orphaned role is never
            // writable.
            if (fieldWorkOrder.ExistsInDatabase)
            {
                ret = FieldWorkOrder_Manager.UserHasWriteAccess(fieldWorkOrder, contact);
            }

            return ret;
        }
    }

}
