using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Write access for a land location is inherited from the parent field.
    /// </summary>
    public static class FieldLandLocation_Manager
    {
        public static bool UserHasWriteAccess(this FieldLandLocation fieldlandlocation, Contact contact)
        {
            bool ret = false;

            // No existence or empty-ID check is made, so the field check decides on its own.
            if (FieldManager.UserHasWriteAccess(new Field(fieldlandlocation.DBInfo, fieldlandlocation.FieldID), contact))
            {
                ret = true;
            }

            return ret;
        }
    }

    /// <summary>
    /// Registers this factory for "fieldlandlocation". Every object version goes to the V1
    /// processor.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldlandlocation")]
    internal class Obj_FieldLandLocation_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FieldLandLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
