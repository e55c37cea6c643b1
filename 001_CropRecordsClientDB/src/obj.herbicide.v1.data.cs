/*
 * Dispatches received "herbicide" revisions by ObjectVersion. Version 1 goes to the V1 factory,
 * and any other value, such as 0 or 3, goes to the V2 factory. Both are passed the same
 * FastUpdates list by reference.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("herbicide")]
    internal class Obj_Herbicide_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_Herbicide_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_Herbicide_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
}
