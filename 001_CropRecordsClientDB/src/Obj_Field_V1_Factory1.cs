/*
 * Handles received "field" sync revisions by choosing one of several versioned static factories
 * from the revision's ObjectVersion. The revision, device user and fast-update list are forwarded,
 * and the result is returned as is.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("field")]
    internal class Obj_Field_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Versions 1 to 6 each go to their matching factory, and every other value goes to V7.
            // For example, ObjectVersion 4 is handled by Obj_Field_V4_Factory, while 8 or 0 is
            // handled by Obj_Field_V7_Factory. A new version should get its own branch here, or it
            // will fall into V7.
            if (revision.ObjectVersion == 1)
                return Obj_Field_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 2)
                return Obj_Field_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 3)
                return Obj_Field_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 4)
                return Obj_Field_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 5)
                return Obj_Field_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else if (revision.ObjectVersion == 6)
                return Obj_Field_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_Field_V7_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
