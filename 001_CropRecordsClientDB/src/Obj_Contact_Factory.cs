/*
 * Dispatches received contact revisions by ObjectVersion. Version 1 goes to the V1 fast path,
 * which only appends rows to FastUpdates for a later batch write. Every other version goes to the
 * V2 overload, which saves the contact at once and leaves FastUpdates unchanged. Both version
 * factories come in through the constructor.
 */
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("contact")]
    [SRDISingleton]
    internal class Obj_Contact_Factory : IObj_Factory
    {
        private readonly Obj_Contact_V1_Factory _obj_Contact_V1_Factory;
        private readonly Obj_Contact_V2_Factory _obj_Contact_V2_Factory;
        public Obj_Contact_Factory(Obj_Contact_V1_Factory obj_Contact_V1_Factory, Obj_Contact_V2_Factory obj_Contact_V2_Factory)
        {
            _obj_Contact_V1_Factory = obj_Contact_V1_Factory;
            _obj_Contact_V2_Factory = obj_Contact_V2_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return _obj_Contact_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return _obj_Contact_V2_Factory.ProcessRevision(revision, clientDeviceUser);
            }
        }

    }
}
