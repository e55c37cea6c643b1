using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FarmZoneConfig_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            // Applies one received revision at once. Save with a revision writes no new revision
            // record.
            var thing = JsonConvert.DeserializeObject<Obj_FarmZoneConfig_V1>(revision.ObjectData);

            // The existing row is loaded first so that Save updates it rather than inserting a
            // duplicate.
            FarmZoneConfig newobject = new FarmZoneConfig(revision.DBInfo, thing.FarmZoneConfigID);

            newobject.FarmZoneConfigID = thing.FarmZoneConfigID;

            // On deletion, the locally loaded fields are kept and only the flag changes.
            if (!revision.Deleted)
            {
                newobject.ZoneConfigID = thing.ZoneConfigID;
                newobject.FarmID = thing.FarmID;
                newobject.Obsolete = thing.Obsolete;
            }
            newobject.Deleted = revision.Deleted;

            Revision newRev = revision.ToDatabaseRevision(thing.FarmZoneConfigID, newobject);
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
            // Only queues the row and its revision; the caller's bulk run writes them.
            ProcessRevisionResult result = new ProcessRevisionResult();
            var thing = JsonConvert.DeserializeObject<Obj_FarmZoneConfig_V1>(revision.ObjectData);

            FarmZoneConfig_FastUpdate newobject = new FarmZoneConfig_FastUpdate();

            newobject.FarmZoneConfigID = thing.FarmZoneConfigID;

            if (!revision.Deleted)
            {
                newobject.ZoneConfigID = thing.ZoneConfigID;
                newobject.FarmID = thing.FarmID;
                newobject.Obsolete = thing.Obsolete;
            }
            newobject.Deleted = revision.Deleted;

            Revision_FastUpdate newRev = revision.ToDatabaseRevisionFast(thing.FarmZoneConfigID, newobject.TableName);
            // The row is queued first and its revision after it.
            FastUpdates.Add(newobject);
            FastUpdates.Add(newRev);
            return result;
        }
    }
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
            // Every received farm zone object goes through the V1 bulk path.
            return _obj_FarmZoneConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

}
