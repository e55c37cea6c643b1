/*
 * Receives synced revisions registered under the name "weedobservation" and passes each one, with
 * the caller's fast-update list, straight to the injected version-1 factory, returning its result
 * unchanged.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("weedobservation")]
    [SRDISingleton]
    internal class Obj_WeedObservation_Factory : IObj_Factory
    {
        /// <summary>
        /// Set only by the constructor; if it is null, ProcessRevision throws.
        /// </summary>
        Obj_WeedObservation_V1_Factory ami;

        public Obj_WeedObservation_Factory(Obj_WeedObservation_V1_Factory obj_WeedObservation_V1_Factory)
        {
            ami = obj_WeedObservation_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return ami.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
