/*
 * Receives weed-zone-config revisions from sync. Obj_WeedZoneConfig_Factory is registered under
 * the name weedzoneconfig and passes each revision to the V1 factory's fast path. The V1 factory
 * deserializes the JSON payload and either saves a WeedZoneConfig directly with the converted
 * revision or queues a WeedZoneConfig_FastUpdate row followed by its revision. In both cases the
 * link IDs and Obsolete are copied only for revisions that are not deleted.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Data.SQLite;
namespace CropRecordsClientDB
{
    #region WeedZoneConfig_Received
    [Attribute_SyncObjectName_Received("weedzoneconfig")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_WeedZoneConfig_Factory : IObj_Factory
    {
        private Obj_WeedZoneConfig_V1_Factory _Obj_WeedZoneConfig_V1_Factory;

        public Obj_WeedZoneConfig_Factory(
           Obj_WeedZoneConfig_V1_Factory obj_WeedZoneConfig_V1_Factory)
        {
            _Obj_WeedZoneConfig_V1_Factory = obj_WeedZoneConfig_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Returns the V1 result unchanged; exceptions from deserialization propagate because
            // neither method catches them.
            return _Obj_WeedZoneConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_WeedZoneConfig_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_WeedZoneConfig_V1 weedzoneconfig_json = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_WeedZoneConfig_V1>(revision.ObjectData);

            WeedZoneConfig weedzoneconfig = new WeedZoneConfig(revision.DBInfo, weedzoneconfig_json.WeedZoneConfigID);
            // Set from the payload after construction, so the saved row carries the payload's key
            // whatever the constructor left in it.
            weedzoneconfig.WeedZoneConfigID = weedzoneconfig_json.WeedZoneConfigID;
            if (!revision.Deleted)
            {


                weedzoneconfig.ZoneConfigID = weedzoneconfig_json.ZoneConfigID;
                weedzoneconfig.WeedID = weedzoneconfig_json.WeedID;

                weedzoneconfig.Obsolete = weedzoneconfig_json.Obsolete;
            }
            // Deleted always comes from the revision, so a deleted revision marks the row deleted
            // while keeping whatever link IDs the object already held.
            weedzoneconfig.Deleted = revision.Deleted;

            Revision databaserev = revision.ToDatabaseRevision(weedzoneconfig_json.WeedZoneConfigID, weedzoneconfig);

            weedzoneconfig.Save(databaserev);

            return result;
        }

        /// <summary>
        /// There is no database access here, so the new row starts from its defaults and a deleted
        /// revision queues it with Empty link IDs. The row is added to FastUpdates before its
        /// revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_WeedZoneConfig_V1 weedzoneconfig_json = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_WeedZoneConfig_V1>(revision.ObjectData);

            WeedZoneConfig_FastUpdate weedzoneconfig = new WeedZoneConfig_FastUpdate();
            weedzoneconfig.WeedZoneConfigID = weedzoneconfig_json.WeedZoneConfigID;
            if (!revision.Deleted)
            {
                weedzoneconfig.ZoneConfigID = weedzoneconfig_json.ZoneConfigID;
                weedzoneconfig.WeedID = weedzoneconfig_json.WeedID;
                weedzoneconfig.Obsolete = weedzoneconfig_json.Obsolete;
            }
            weedzoneconfig.Deleted = revision.Deleted;


            Revision_FastUpdate databaserev = revision.ToDatabaseRevisionFast(weedzoneconfig_json.WeedZoneConfigID, weedzoneconfig.TableName);

            FastUpdates.Add(weedzoneconfig);
            FastUpdates.Add(databaserev);


            return result;
        }
    }

    #endregion
}
