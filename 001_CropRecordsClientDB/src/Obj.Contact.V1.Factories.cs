/*
 * Routes a received "contact" revision by ObjectVersion. Version 1 goes to the V1 factory together
 * with the caller's FastUpdates list. Every other version goes to the V2 factory, which is called
 * without that list.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("contact")]
    internal class Obj_Contact_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_Contact_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_Contact_V2_Factory.ProcessRevision(revision, clientDeviceUser);
            }
        }
    }
}
