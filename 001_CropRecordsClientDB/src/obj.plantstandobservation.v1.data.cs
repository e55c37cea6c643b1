/*
 * Dispatches received "plantstandobservation" revisions by ObjectVersion. Version 1 goes to the V1
 * factory, and every other value, 0 or 3 included, goes to the V2 factory. The caller's
 * FastUpdates list is passed through by reference in both cases.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("plantstandobservation")]
    internal class Obj_PlantStandObservation_V1_Factory1 : IObj_Factory
    {
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return Obj_PlantStandObservation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
            else
            {
                return Obj_PlantStandObservation_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }
}
