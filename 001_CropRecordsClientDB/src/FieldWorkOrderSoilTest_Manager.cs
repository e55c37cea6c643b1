/*
 * Write access on a field work order soil test is delegated to FieldWorkOrder_Manager for the work
 * order it references.
 */
using System;

using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public static class FieldWorkOrderSoilTest_Manager
    {
        public static bool UserHasWriteAccess(this FieldWorkOrderSoilTest fieldworkordersoiltest, Contact contact)
        {
            bool rv = false;

            // With an empty FieldWorkOrderID the result stays false and no FieldWorkOrder is
            // built.
            if (fieldworkordersoiltest.FieldWorkOrderID != Guid.Empty)
                rv = FieldWorkOrder_Manager.UserHasWriteAccess(new FieldWorkOrder(fieldworkordersoiltest.DBInfo, fieldworkordersoiltest.FieldWorkOrderID), contact);

            return rv;
        }
    }
}
