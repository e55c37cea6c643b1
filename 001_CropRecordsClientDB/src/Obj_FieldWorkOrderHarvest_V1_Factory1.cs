using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for work order harvest data is inherited from its parent work order.
    /// </summary>
    public static class FieldWorkOrderHarvest_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldWorkOrder
        /// </summary>
        /// <param name="fieldworkorderharvest"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldWorkOrderHarvest fieldworkorderharvest, Contact contact)
        {
            // An empty FieldWorkOrderID leaves this false, so unparented harvest data is never
            // writable.
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldworkorderharvest.FieldWorkOrderID != Guid.Empty)
            {
                // Existence is not checked first, so the work order check decides for any
                // non-empty ID.
                ret = FieldWorkOrder_Manager.UserHasWriteAccess(new FieldWorkOrder(fieldworkorderharvest.DBInfo, fieldworkorderharvest.FieldWorkOrderID), contact);
            }

            return ret;
        }
    }

}
