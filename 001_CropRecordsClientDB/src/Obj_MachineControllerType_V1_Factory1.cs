/*
 * Routes a received "machinecontrollertype" revision to one of four static per-version
 * ProcessRevision methods, picked by revision.ObjectVersion. The chosen method receives the device
 * user and the by-reference FastUpdates list, and its result is returned directly.
 */
using CropRecordsCore;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using JalmeDor.Core;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    #region Factory

    [Attribute_SyncObjectName_Received("machinecontrollertype")]
    class Obj_MachineControllerType_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_MachineControllerType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 2)
            {
                return Obj_MachineControllerType_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else if (revision.ObjectVersion == 3)
            {
                return Obj_MachineControllerType_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                // This is the catch-all for any ObjectVersion other than 1, 2 or 3. Version 4
                // arrives here, but so would 5 or 0, all handled by V4.
                return Obj_MachineControllerType_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    #endregion
}
