/*
 * Turns a received zone config revision into database rows. The revision's ObjectData JSON is
 * deserialized into the version-1 sync object, and its fields are copied into a
 * ZoneConfig_FastUpdate. The revision itself is then converted into a revision row for the same ID
 * and table. One overload writes both rows at once on a supplied connection; the other only
 * appends them to a caller's list for later batch writing. Both return a new ProcessRevisionResult
 * with nothing set on it.
 */
using CropRecordsClientDB_Standard;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    class Obj_ZoneConfig_V1_Factory
    {
        /// <summary>
        /// Writes at once on the caller's open connection: the zone config row first, then its
        /// revision row.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, SQLiteConnection connection)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            CropRecordsPCL.Sync.Obj_ZoneConfig_V1 zoneconfig_v1 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_ZoneConfig_V1>(revision.ObjectData);

            ZoneConfig_FastUpdate zoneconfig = new ZoneConfig_FastUpdate();
            zoneconfig.ZoneConfigID = zoneconfig_v1.ZoneConfigID;
            zoneconfig.ZoneConfigName = zoneconfig_v1.ZoneConfigName;
            zoneconfig.Description = zoneconfig_v1.Description;
            zoneconfig.Abbrev = zoneconfig_v1.Abbrev;
            zoneconfig.Obsolete = zoneconfig_v1.Obsolete;
            // Deleted is taken from the revision, not from the deserialized object.
            zoneconfig.Deleted = revision.Deleted;
            zoneconfig.FastInsert(connection);

            // TableName ("zoneconfigs" by default) ties the revision row to the table the zone
            // config row went into.
            revision.ToDatabaseRevisionFast(zoneconfig_v1.ZoneConfigID, zoneconfig.TableName).FastInsert(connection);
            return result;
        }

        /// <summary>
        /// Queues instead of writing: the zone config row is added before its revision row, so
        /// running the list in insertion order writes the data before the revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            CropRecordsPCL.Sync.Obj_ZoneConfig_V1 zoneconfig_v1 = JsonConvert.DeserializeObject<CropRecordsPCL.Sync.Obj_ZoneConfig_V1>(revision.ObjectData);

            ZoneConfig_FastUpdate zoneconfig = new ZoneConfig_FastUpdate();
            zoneconfig.ZoneConfigID = zoneconfig_v1.ZoneConfigID;
            zoneconfig.ZoneConfigName = zoneconfig_v1.ZoneConfigName;
            zoneconfig.Description = zoneconfig_v1.Description;
            zoneconfig.Abbrev = zoneconfig_v1.Abbrev;
            zoneconfig.Obsolete = zoneconfig_v1.Obsolete;
            zoneconfig.Deleted = revision.Deleted;

            Revision_FastUpdate revision_FastUpdate = revision.ToDatabaseRevisionFast(zoneconfig_v1.ZoneConfigID, zoneconfig.TableName);
            FastUpdates.Add(zoneconfig);
            FastUpdates.Add(revision_FastUpdate);
            return result;
        }

        public Obj_ZoneConfig_V1_Factory() { }
    }
}
