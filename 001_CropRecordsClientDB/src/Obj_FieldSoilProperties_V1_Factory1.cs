using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The class is named for soil properties, but the extension method is on FieldMap.
    /// </summary>
    public static class FieldSoilProperties_Manager
    {
        /// <summary>
        /// A field map is writable exactly when the user may write the parent field.
        /// </summary>
        public static bool UserHasWriteAccess(this FieldMap fieldmap, Contact contact)
        {
            bool ret = false;

            if (FieldManager.UserHasWriteAccess(new Field(fieldmap.DBInfo, fieldmap.FieldID), contact))
            {
                ret = true;
            }

            return ret;
        }
    }

    /// <summary>
    /// The sync name here is singular, "fieldsoilproperty", and it must match the sent name
    /// exactly.
    /// </summary>
    [Attribute_SyncObjectName_Received("fieldsoilproperty")]
    internal class Obj_FieldSoilProperties_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return Obj_FieldSoilProperties_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
