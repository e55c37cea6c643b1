/*
 * Entry point for incoming "sprayreport" sync revisions. It keeps the V1 factory given to its
 * constructor and hands every revision, with the caller's batch list, straight to it, so all
 * deserializing and queuing happens there.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("sprayreport")]
    [SRDISingleton()]
    class Obj_SprayReport_Factory : IObj_Factory
    {
        private Obj_SprayReport_V1_Factory _Obj_SprayReport_V1_Factory;
        public Obj_SprayReport_Factory(Obj_SprayReport_V1_Factory obj_SprayReport_V1_Factory)
        {
            this._Obj_SprayReport_V1_Factory = obj_SprayReport_V1_Factory;
        }

        /// <summary>
        /// This will process the revision and create it after evaluating what revisions should be added.
        /// </summary>
        /// <param name="revision"></param>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // FastUpdates is passed by ref, so records the V1 factory queues land in the caller's
            // list.
            return _Obj_SprayReport_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

        }
    }
}
