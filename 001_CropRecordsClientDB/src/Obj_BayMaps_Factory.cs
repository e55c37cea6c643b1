/*
 * Receives incoming sync revisions for objects named baymap. It hands each one, together with the
 * fast-update list, to the version 1 factory supplied through the constructor. Both factories are
 * marked as singletons.
 */
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("baymap")]
    [SRDISingleton]
    class Obj_BayMaps_Factory : IObj_Factory
    {
        private Obj_BayMaps_V1_Factory xc;
        public Obj_BayMaps_Factory(Obj_BayMaps_V1_Factory obj_BayMaps_V1_Factory)
        {
            this.xc = obj_BayMaps_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return this.xc.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

}
