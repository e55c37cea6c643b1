using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for harvest data is inherited from its parent field operation.
    /// </summary>
    public static class FieldOperationHarvest_Manager
    {
        /// <summary>
        /// User has write access if they have write access to the parent FieldOperation
        /// </summary>
        /// <param name="fieldoperationharvest"></param>
        /// <param name="contact"></param>
        /// <returns></returns>
        public static bool UserHasWriteAccess(this FieldOperationHarvest fieldoperationharvest, Contact contact)
        {
            // An empty FieldOperationID leaves this false, so unparented harvest data is never
            // writable.
            bool ret = false;

            //Write access depends on the parent-id field
            if (fieldoperationharvest.FieldOperationID != Guid.Empty)
            {
                // Existence is not checked first, so for any non-empty ID the operation check
                // alone decides.
                ret = FieldOperation_Manager.UserHasWriteAccess(new FieldOperation(fieldoperationharvest.DBInfo, fieldoperationharvest.FieldOperationID), contact);
            }

            return ret;
        }
    }

    /// <summary>
    /// Registers this factory for "fieldoperationharvest". Every object version goes to the V1
    /// processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldoperationharvest")]
    internal class Obj_FieldOperationHarvest_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FieldOperationHarvest_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
