/*
 * Receives incoming controller revisions under the singular object name and hands each one to the
 * injected V1 factory's list-building overload, which only queues the row and its revision in
 * FastUpdates.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilizingunittemplatemachinecontroller")]
    [SRDISingleton]
    internal class Obj_FertilizingUnitTemplateMachineController_Factory : IObj_Factory
    {
        private Obj_FertilizingUnitTemplateMachineController_V1_Factory abj;

        public Obj_FertilizingUnitTemplateMachineController_Factory(Obj_FertilizingUnitTemplateMachineController_V1_Factory obj_FertilizingUnitTemplateMachineController_V1_Factory)
        {
            abj = obj_FertilizingUnitTemplateMachineController_V1_Factory;

        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The ref list is passed through, so additions made by the V1 factory appear in the
            // caller's list.
            return abj.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
