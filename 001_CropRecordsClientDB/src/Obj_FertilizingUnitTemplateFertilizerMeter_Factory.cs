/*
 * Receives fertilizing unit template fertilizer meter revisions through IObj_Factory. Each one is
 * passed, with the caller's FastUpdates list, to the queuing overload of the injected V1 factory,
 * so nothing is written to the database here.
 */
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fertilizingunittemplatefertilizermeter")]
    [SRDISingleton()]
    internal class Obj_FertilizingUnitTemplateFertilizerMeter_Factory : IObj_Factory
    {
        Obj_FertilizingUnitTemplateFertilizerMeter_V1_Factory abi;

        public Obj_FertilizingUnitTemplateFertilizerMeter_Factory(Obj_FertilizingUnitTemplateFertilizerMeter_V1_Factory obj_FertilizingUnitTemplateFertilizerMeter_V1_Factory)
        {
            abi = obj_FertilizingUnitTemplateFertilizerMeter_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the fast path is used; the V1 factory's direct-save overload is not reached
            // from here.
            return abi.ProcessRevision(revision, clientDeviceUser , ref FastUpdates);
        }
    }
}
