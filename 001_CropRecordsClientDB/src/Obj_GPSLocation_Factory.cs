/*
 * Handles received gpslocation objects by forwarding each revision, the user and the fast-update
 * list to the injected version-1 GPS location factory, and returns its result unchanged. Because
 * the list is passed by reference, whatever the inner factory adds to it or assigns to it reaches
 * the caller.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("gpslocation")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_GPSLocation_Factory : IObj_Factory
    {
        Obj_GPSLocation_V1_Factory _obj_GPSLocation_V1_Factory;
        public Obj_GPSLocation_Factory(Obj_GPSLocation_V1_Factory obj_GPSLocation_V1_Factory)
        {
            _obj_GPSLocation_V1_Factory = obj_GPSLocation_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref System.Collections.Generic.List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_GPSLocation_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
}
