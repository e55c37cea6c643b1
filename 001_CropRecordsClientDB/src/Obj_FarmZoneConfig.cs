/*
 * Handles received farmzoneconfig revisions by taking the version 1 farm-zone factory through its
 * constructor. It passes each revision, together with the caller's fast-update list, straight to
 * that factory. This class reads nothing from the revision itself.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("farmzoneconfig")]
    internal class Obj_FarmZoneConfig_Factory : IObj_Factory
    {
        private Obj_FarmZoneConfig_V1_Factory _obj_FarmZoneConfig_V1_Factory;
        public Obj_FarmZoneConfig_Factory(Obj_FarmZoneConfig_V1_Factory obj_FarmZoneConfig_V1_Factory)
        {
            this._obj_FarmZoneConfig_V1_Factory = obj_FarmZoneConfig_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // The list is passed by reference so the version 1 factory can append the queued rows
            // to it.
            return _obj_FarmZoneConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

}
