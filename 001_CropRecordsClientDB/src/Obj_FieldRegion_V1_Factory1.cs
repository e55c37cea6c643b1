using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a field region is exactly the write access on its parent field.
    /// </summary>
    public static class FieldRegion_Manager
    {
        public static bool UserHasWriteAccess(this FieldRegion fieldregion, Contact contact)
        {
            // There is no empty-ID or existence check, so FieldManager decides the result for any
            // FieldID.
            return FieldManager.UserHasWriteAccess(new Field(fieldregion.DBInfo, fieldregion.FieldID), contact);
        }
    }

    /// <summary>
    /// Registers this factory for "fieldregion". Every object version goes to the V1 processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldregion")]
    internal class Obj_FieldRegion_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FieldRegion_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
