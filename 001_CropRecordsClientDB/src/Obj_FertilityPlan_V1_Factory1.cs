/*
 * Handles received "fertilityplan" sync revisions by picking a static factory from the revision's
 * ObjectVersion and forwarding the revision, device user and fast-update list to it.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilityplan")]
    internal class Obj_FertilityPlan_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only version 1 goes to the V1 factory; any other value, such as 0 or 3, falls to V2.
            if (revision.ObjectVersion == 1)
                return Obj_FertilityPlan_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            else
                return Obj_FertilityPlan_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
