/*
 * Connects herbicide-zone-config rows to the sync system in both directions. On the sending side,
 * HerbicideZoneConfig_Sync turns a stored revision into an Obj_HerbicideZoneConfig_V1 payload and
 * leaves out the data fields when the row or revision is deleted. On the receiving side,
 * Obj_HerbicideZoneConfig_Factory hands each incoming revision to the V1 factory. The V1 factory
 * either saves the row directly or queues a fast-update row and its revision for a later batch
 * write.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Data.SQLite;


namespace CropRecordsClientDB
{
    #region HerbicideZoneConfig_Sync

    /// <summary>
    /// The plural name here registers the outgoing side, while the received factory below is
    /// registered under the singular name.
    /// </summary>
    [Attribute_SyncObjectName_Revision("herbicidezoneconfigs")]
    public class HerbicideZoneConfig_Sync : IObj_Sync
    {
        public HerbicideZoneConfig_Sync()
        {
            this.ObjectName = "herbicidezoneconfig";
            this.ObjectNamePlural = "herbicidezoneconfigs";
            // Version 1 matches the only payload type built here, Obj_HerbicideZoneConfig_V1.
            LatestVersion = 1;

        }

        protected override object GetSyncObject(Revision revision)
        {

            HerbicideZoneConfig herbicidezoneconfig = new HerbicideZoneConfig(revision.DBInfo, revision.RowID);
            // Load clears the ID when the row is missing, so it is set back from the revision to
            // keep the payload's key even for a row that is no longer stored.
            herbicidezoneconfig.HerbicideZoneConfigID = revision.RowID;

            return ToSyncObject(herbicidezoneconfig, revision);
        }
        /// <summary>
        /// Returns null if building the payload throws, because the catch discards the exception.
        /// For a deleted row or revision only HerbicideZoneConfigID is filled, and the other fields
        /// keep the payload's defaults.
        /// </summary>
        public object ToSyncObject(HerbicideZoneConfig herbicidezoneconfig, Revision revision)
        {
            object result = null;
            try
            {
                Obj_HerbicideZoneConfig_V1 item = new Obj_HerbicideZoneConfig_V1();

                item.HerbicideZoneConfigID = herbicidezoneconfig.HerbicideZoneConfigID;
                if (!herbicidezoneconfig.Deleted && !revision.Deleted)
                {
                    item.HerbicideID = herbicidezoneconfig.HerbicideID;
                    item.ZoneConfigID = herbicidezoneconfig.ZoneConfigID;
                    item.Obsolete = herbicidezoneconfig.Obsolete;

                }
                result = item;
            }
            catch
            {

            }
            return result;
        }
    }
    #endregion

    #region HerbicideZoneConfig_Received
    [Attribute_SyncObjectName_Received("herbicidezoneconfig")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_HerbicideZoneConfig_Factory : IObj_Factory
    {
        private Obj_HerbicideZoneConfig_V1_Factory _Obj_HerbicideZoneConfig_V1_Factory;

        public Obj_HerbicideZoneConfig_Factory(
            Obj_HerbicideZoneConfig_V1_Factory obj_HerbicideZoneConfig_V1_Factory)
        {
            _Obj_HerbicideZoneConfig_V1_Factory =obj_HerbicideZoneConfig_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only the fast-update path is reached through this factory, and it returns whatever
            // the V1 factory returns.
            return _Obj_HerbicideZoneConfig_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_HerbicideZoneConfig_V1_Factory
    {
        /// <summary>
        /// Loads the existing row, overlays the payload unless the revision is deleted, then saves
        /// with the converted revision, which calls SaveObject without adding a revision. For a
        /// deleted revision the loaded link IDs are kept and only Deleted changes. A JSON error is
        /// not caught here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_HerbicideZoneConfig_V1 herbicidezoneconfig_json = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_HerbicideZoneConfig_V1>(revision.ObjectData);

            HerbicideZoneConfig herbicidezoneconfig = new HerbicideZoneConfig(revision.DBInfo, herbicidezoneconfig_json.HerbicideZoneConfigID);
            // Set again because the constructor's Load empties the ID when the row is not yet
            // stored.
            herbicidezoneconfig.HerbicideZoneConfigID = herbicidezoneconfig_json.HerbicideZoneConfigID;
            if (!revision.Deleted)
            {


                herbicidezoneconfig.ZoneConfigID = herbicidezoneconfig_json.ZoneConfigID;
                herbicidezoneconfig.HerbicideID = herbicidezoneconfig_json.HerbicideID;
                herbicidezoneconfig.Obsolete = herbicidezoneconfig_json.Obsolete;
            }
            herbicidezoneconfig.Deleted = revision.Deleted;

            Revision databaserev = revision.ToDatabaseRevision(herbicidezoneconfig_json.HerbicideZoneConfigID, herbicidezoneconfig);

            herbicidezoneconfig.Save(databaserev);

            return result;
        }

        /// <summary>
        /// Builds the row without reading the database, so for a deleted revision the link IDs stay
        /// Empty and Obsolete stays false when the row is written. The row is added before its
        /// revision, which keeps the two together as a pair in the list.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            Obj_HerbicideZoneConfig_V1 herbicidezoneconfig_json = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_HerbicideZoneConfig_V1>(revision.ObjectData);

            HerbicideZoneConfig_FastUpdate herbicidezoneconfig = new HerbicideZoneConfig_FastUpdate();
            herbicidezoneconfig.HerbicideZoneConfigID = herbicidezoneconfig_json.HerbicideZoneConfigID;
            if (!revision.Deleted)
            {
                herbicidezoneconfig.ZoneConfigID = herbicidezoneconfig_json.ZoneConfigID;
                herbicidezoneconfig.HerbicideID = herbicidezoneconfig_json.HerbicideID;
                herbicidezoneconfig.Obsolete = herbicidezoneconfig_json.Obsolete;
            }
            herbicidezoneconfig.Deleted = revision.Deleted;


            Revision_FastUpdate databaserev = revision.ToDatabaseRevisionFast(herbicidezoneconfig_json.HerbicideZoneConfigID, herbicidezoneconfig.TableName);

            FastUpdates.Add(herbicidezoneconfig);
            FastUpdates.Add(databaserev);


            return result;
        }
    }

    #endregion


}
