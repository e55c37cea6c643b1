using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for field work on a work order is inherited from that work order.
    /// </summary>
    public static class FieldWorkOrderFieldWork_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldWorkOrder
        /// </summary>
        /// <param name="fieldworkorderfieldwork"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldWorkOrderFieldWork fieldworkorderfieldwork, Contact contact)
        {
            // An empty FieldWorkOrderID leaves this false, so unparented field work is never
            // writable.
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldworkorderfieldwork.FieldWorkOrderID != Guid.Empty)
            {
                // Unlike the priority and role helpers, this skips the ExistsInDatabase check
                // before asking the work order.
                ret = FieldWorkOrder_Manager.UserHasWriteAccess(new FieldWorkOrder(fieldworkorderfieldwork.DBInfo, fieldworkorderfieldwork.FieldWorkOrderID), contact);
            }

            return ret;
        }
    }

}
