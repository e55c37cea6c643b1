/*
 * Routes received generalfarmreport sync revisions, matched by that object name, to the V1
 * factory's batched ProcessRevision and returns its result unchanged.
 */
using CropRecordsClientDB.Database;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Scrutor;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("generalfarmreport")]
    [SRDISingleton]
    class Obj_GeneralFarmReport_Factory : IObj_Factory
    {
        /// <summary>
        /// Receives the V1 factory through the constructor and keeps it for every call;
        /// clientDeviceUser is forwarded to it as is.
        /// </summary>
        public Obj_GeneralFarmReport_Factory(Obj_GeneralFarmReport_V1_Factory obj_GeneralFarmReport_V1_Factory)
        {
            _obj_GeneralFarmReport_V1_Factory = obj_GeneralFarmReport_V1_Factory;
        }

        Obj_GeneralFarmReport_V1_Factory _obj_GeneralFarmReport_V1_Factory;
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_GeneralFarmReport_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);

        }

    }
}
