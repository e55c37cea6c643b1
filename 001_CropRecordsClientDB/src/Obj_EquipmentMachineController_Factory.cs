/*
 * Entry point on the receiving side for controller sync objects. It is constructed with the V1
 * factory and forwards each revision's fast-update processing to it unchanged, so whatever the V1
 * factory appends to FastUpdates and returns is passed straight back.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received(Constants.Sync_Object_Names.EquipmentMachineController)]
    [SRDISingleton]
    internal class Obj_EquipmentMachineController_Factory : IObj_Factory
    {

        Obj_EquipmentMachineController_V1_Factory obj_EquipmentMachineController_V1_Factory;

        public Obj_EquipmentMachineController_Factory(Obj_EquipmentMachineController_V1_Factory obj_EquipmentMachineController_V1_Factory)
        {
            this.obj_EquipmentMachineController_V1_Factory = obj_EquipmentMachineController_V1_Factory;
        }


        /// <summary>
        /// Queues fast updates for an equipmentmachinecontroller and its revision from the given revision
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Always delegates to the V1 path; no version check happens here.
            ProcessRevisionResult result = obj_EquipmentMachineController_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

            return result;
        }






    }
}
