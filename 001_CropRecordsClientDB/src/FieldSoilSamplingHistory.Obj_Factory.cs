/*
 * Routes each received "fieldsoilsamplinghistory" revision to the V1 factory's fast-update
 * overload. It passes the caller's FastUpdates list by reference, so the V1 factory's appended
 * rows land in that list.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("fieldsoilsamplinghistory")]
    [SRDISingleton]
    internal class Obj_FieldSoilSamplingHistory_Factory : IObj_Factory
    {
        Obj_FieldSoilSamplingHistory_V1_Factory _obj_FieldSoilSamplingHistory_V1_Factory;

        public Obj_FieldSoilSamplingHistory_Factory(Obj_FieldSoilSamplingHistory_V1_Factory obj_FieldSoilSamplingHistory_V1_Factory)
        {
            _obj_FieldSoilSamplingHistory_V1_Factory = obj_FieldSoilSamplingHistory_V1_Factory;
        }

        /// <summary>
        /// Returns the V1 result unchanged, including its Success flag and its error text.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_FieldSoilSamplingHistory_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
