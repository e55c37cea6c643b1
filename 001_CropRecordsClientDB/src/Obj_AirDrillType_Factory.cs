/*
 * Applies air drill type revisions received through sync. Only one object version exists, so the
 * registered factory passes every revision to the V1 factory. Its FastUpdates overload queues an
 * AirDrillType_FastUpdate and its database revision instead of writing.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("airdrilltype")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_AirDrillType_Factory : IObj_Factory
    {
        public Obj_AirDrillType_Factory(Obj_AirDrillType_V1_Factory obj_AirDrillType_V1_Factory)
        {
            _Obj_AirDrillType_V1_Factory = obj_AirDrillType_V1_Factory;
        }
        Obj_AirDrillType_V1_Factory _Obj_AirDrillType_V1_Factory;


        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // There is no version check, so every ObjectVersion is deserialized as
            // Obj_AirDrillType_V1.
            return _Obj_AirDrillType_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }


    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_AirDrillType_V1_Factory
    {


        /// <summary>
        /// Immediate path: loads the type for the incoming ID, overwrites its fields and saves
        /// through Save(Revision). That call updates or inserts without recording a new local
        /// revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();

            var SyncObject = JsonConvert.DeserializeObject<Obj_AirDrillType_V1>(revision.ObjectData);

            var airdrilltype = new AirDrillType(revision.DBInfo, SyncObject.AirDrillTypeID);
            airdrilltype.AirDrillTypeID = SyncObject.AirDrillTypeID;
            airdrilltype.DrillType = SyncObject.DrillType;
            airdrilltype.Obsolete = SyncObject.Obsolete;
            // Taken from the revision rather than the sync object, since a deleted sync object
            // carries only its ID. UpdateSaved writes this flag, so a deleted revision
            // soft-deletes the row.
            airdrilltype.Deleted = revision.Deleted;

            var databaseRevision = revision.ToDatabaseRevision(SyncObject.AirDrillTypeID, airdrilltype);
            airdrilltype.Save(databaseRevision);
            return result;
        }


        /// <summary>
        /// Bulk path: two entries are appended per revision, the row and then its revision.
        /// FastInsert2 later writes the row with INSERT OR REPLACE.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();

            var SyncObject = JsonConvert.DeserializeObject<Obj_AirDrillType_V1>(revision.ObjectData);

            var airdrilltype = new AirDrillType_FastUpdate();
            airdrilltype.AirDrillTypeID = SyncObject.AirDrillTypeID;
            airdrilltype.DrillType = SyncObject.DrillType;
            airdrilltype.Obsolete = SyncObject.Obsolete;
            airdrilltype.Deleted = revision.Deleted;

            var databaseRevision = revision.ToDatabaseRevisionFast(SyncObject.AirDrillTypeID, airdrilltype.TableName);
            FastUpdates.Add(airdrilltype);
            FastUpdates.Add(databaseRevision);
            return result;
        }

    }
}
