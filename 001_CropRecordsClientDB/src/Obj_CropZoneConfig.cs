/*
 * Applies crop-zone config revisions received during sync. The version 1 factory deserializes the
 * revision's JSON into an Obj_CropZoneConfig_V1 and then either saves a CropZoneConfig directly or
 * queues a CropZoneConfig_FastUpdate row together with its revision record for bulk writing.
 * Obj_CropZoneConfig_Factory, marked for the received name cropzoneconfig, receives the version 1
 * factory through its constructor and forwards only to the queuing overload.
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
    internal class Obj_CropZoneConfig_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            var thing = JsonConvert.DeserializeObject<Obj_CropZoneConfig_V1>(revision.ObjectData);

            // Loading first means that for a deleted revision the fields not overwritten below
            // keep their stored values, or their empty defaults if no row exists.
            CropZoneConfig newobject = new CropZoneConfig(revision.DBInfo, thing.CropZoneConfigID);

            // Reassigned because Load clears the ID to Guid.Empty when no stored row matches.
            newobject.CropZoneConfigID = thing.CropZoneConfigID;

            if (!revision.Deleted)
            {
                newobject.ZoneConfigID = thing.ZoneConfigID;
                newobject.CropID = thing.CropID;
                newobject.Obsolete = thing.Obsolete;
            }
            // The deleted flag comes only from the revision, never from the payload.
            newobject.Deleted = revision.Deleted;

            Revision newRev = revision.ToDatabaseRevision(thing.CropZoneConfigID, newobject);
            // This overload of Save writes the row without creating a further revision record.
            newobject.Save(newRev);
            return result;
        }

        /// <summary>
        /// Queues the received object and its revision for a fast bulk update.
        /// </summary>
        /// <param name="revision">The received revision</param>
        /// <param name="clientDeviceUser">The device user receiving the revision</param>
        /// <param name="FastUpdates">The list the rows are added to</param>
        /// <returns>The processing result</returns>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            var thing = JsonConvert.DeserializeObject<Obj_CropZoneConfig_V1>(revision.ObjectData);

            // No row is loaded on this path, so for a deleted revision CropID and ZoneConfigID
            // stay Guid.Empty and the INSERT OR REPLACE overwrites the stored values with them.
            CropZoneConfig_FastUpdate newobject = new CropZoneConfig_FastUpdate();

            newobject.CropZoneConfigID = thing.CropZoneConfigID;

            if (!revision.Deleted)
            {
                newobject.ZoneConfigID = thing.ZoneConfigID;
                newobject.CropID = thing.CropID;
                newobject.Obsolete = thing.Obsolete;
            }
            newobject.Deleted = revision.Deleted;

            Revision_FastUpdate newRev = revision.ToDatabaseRevisionFast(thing.CropZoneConfigID, newobject.TableName);
            // The row and its revision record are appended as a pair, with the row first.
            FastUpdates.Add(newobject);
            FastUpdates.Add(newRev);
            return result;
        }
    }
    [SRDISingleton]
    [Attribute_SyncObjectName_Received("cropzoneconfig")]
    internal class Obj_CropZoneConfig_Factory : IObj_Factory
    {
        private Obj_CropZoneConfig_V1_Factory _obj_CropZoneConfig_V1_Factory;
        public Obj_CropZoneConfig_Factory(Obj_CropZoneConfig_V1_Factory obj_CropZoneConfig_V1_Factory)
        {
            this._obj_CropZoneConfig_V1_Factory = obj_CropZoneConfig_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Every received cropzoneconfig revision goes to the bulk, fast-update path of the
            // version 1 factory.
            return _obj_CropZoneConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

}
