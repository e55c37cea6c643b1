/*
 * Entry point for received fertilizingunitconfig sync data. It is given the V1 factory through its
 * constructor and forwards each revision, with the caller's fast-update list, to that factory's
 * batched ProcessRevision overload.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilizingunitconfig")]
    [SRDISingleton]
    class Obj_FertilizingUnitConfig_Factory : IObj_Factory
    {
        Obj_FertilizingUnitConfig_V1_Factory _obj_FertilizingUnitConfig_V1_Factory;

        public Obj_FertilizingUnitConfig_Factory(Obj_FertilizingUnitConfig_V1_Factory obj_FertilizingUnitConfig_V1_Factory)
        {
            _obj_FertilizingUnitConfig_V1_Factory = obj_FertilizingUnitConfig_V1_Factory;
        }


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every revision goes to the V1 factory; no version check is made here.
            return _obj_FertilizingUnitConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
