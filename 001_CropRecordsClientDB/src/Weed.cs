using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text.Json;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Sends received "weed" revisions by version: version 1 goes to the V1 factory, and every
    /// other version goes to the V2 factory.
    /// </summary>
    [Attribute_SyncObjectName_Received("weed")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Weed_Factory : IObj_Factory
    {
        Obj_Weed_V1_Factory asn;
        Obj_Weed_V2_Factory aso;
        public Obj_Weed_Factory(Obj_Weed_V1_Factory obj_Weed_V1_Factory, Obj_Weed_V2_Factory obj_Weed_V2_Factory)
        {
            asn = obj_Weed_V1_Factory;
            aso = obj_Weed_V2_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return asn.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
            }
            else
            {
                return aso.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
            }
        }
    }
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Weed_V1_Factory
    {
        /// <summary>
        /// Per-row path: applies the received values to the loaded weed and saves without adding a
        /// revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            Obj_Weed_V1 so = JsonConvert.DeserializeObject<Obj_Weed_V1>(revision.ObjectData);
            //check if this is a new entry or one to update.
            var weed = new Weed(revision.DBInfo, so.WeedID);
            weed.WeedID = so.WeedID;

            if (!revision.Deleted)
            {
                weed.WeedName = so.WeedName;
                // Setting WeedTypeID loads the category from the database, so this line runs a
                // query.
                weed.WeedTypeID = so.WeedTypeID;
                weed.Obsolete = so.Obsolete;
            }
            weed.Deleted = revision.Deleted;

            // create revision
            Revision rev = revision.ToDatabaseRevision(so.WeedID, weed);
            weed.Save(rev);

            return ret;
        }
        /// <summary>
        /// Batched path: queues the weed and then its revision. Nothing is read or written here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            Obj_Weed_V1 so = JsonConvert.DeserializeObject<Obj_Weed_V1>(revision.ObjectData);

            Weed_FastUpdate weed = new Weed_FastUpdate();
            weed.WeedID= so.WeedID;

            if (!revision.Deleted)
            {
                weed.WeedName = so.WeedName;
                weed.WeedTypeID = so.WeedTypeID;
                weed.Obsolete = so.Obsolete;
            }
            weed.Deleted = revision.Deleted;

            // create revision
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(so.WeedID, weed.TableName);


            FastUpdates.Add(weed);
            FastUpdates.Add(rev);
            return ret;
        }
    }
    public class Weed : BaseRow, CropRecordsPCL.Models.IWeed
    {
        public Guid WeedID { get; set; } = Guid.Empty;
        public string WeedName { get; set; } = "";
        public bool Obsolete { get; set; }

        /// <summary>
        /// The ID comes from the cached category object. The setter loads that category, so an ID
        /// with no matching row reads back as Guid.Empty after the load clears it.
        /// </summary>
        public Guid WeedTypeID
        {
            get
            {
                if (_weedType == null)
                    return Guid.Empty;
                return _weedType.WeedTypeID;
            }
            set
            {
                _weedType = new WeedType(DBInfo, value);
            }
        }

        private IWeedType _weedType = null;
        /// <summary>
        /// Loaded on first use. Because WeedTypeID itself reads the null cache, this lazy load asks
        /// for Guid.Empty, and that gives a cleared category.
        /// </summary>
        public IWeedType WeedType
        {
            get
            {
                if (_weedType == null)
                {
                    _weedType = new WeedType(DBInfo, WeedTypeID);
                }

                return _weedType;
            }
            internal set
            {
                _weedType = value;
            }
        }

        public Weed(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        public Weed(DBInfo dbinfo, Guid WeedID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(WeedID);
        }
        private void init()
        {
            this.TableName = "weeds";
            this.ObjectName = "weed";
        }
        public bool Save()
        {
            return SaveObject(true);
        }
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// Same flow as WeedType.SaveObject: a missing ID gets a new GUID, then the code checks
        /// whether the row exists and chooses between UPDATE and INSERT.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (WeedID == Guid.Empty)
                {
                    WeedID = Guid.NewGuid();
                }
                bool exists = false;
                string sql2 = "SELECT weedid FROM weeds WHERE weedid=@weedid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql2, connection))
                    {
                        command.Parameters.AddWithValue("@weedid", this.WeedID);
                        using (var datatable = new System.Data.DataTable())
                        {
                            using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                adapter.Fill(datatable);
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                    }
                    connection.Close();
                }
                if (exists)
                {
                    ret = UpdateSaved( AddRevision);
                }
                else
                {
                    ret = InsertNew( AddRevision);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Loads the name and flags from the row. The category ID is not read from the row, so
        /// WeedTypeID stays whatever was set before.
        /// </summary>
        public bool Load(Guid WeedIDToLoad)
        {
            bool ret = false;
            try
            {
                if (WeedIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM weeds WHERE weedid=@weedid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@weedid", WeedIDToLoad);
                            using (var datatable = new System.Data.DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                                {
                                    adapter.Fill(datatable);
                                    if (datatable != null && datatable.Rows.Count > 0)
                                    {
                                        DataRow r = datatable.Rows[0];
                                        this.WeedID = WeedIDToLoad;
                                        this.WeedName = r["weedname"].ToString();
                                        long l3 = (long)r["deleted"];
                                        this.Deleted = l3 != 0;
                                        long l4 = (long)r["obsolete"];
                                        this.Obsolete = l4 != 0;
                                        ret = true;
                                        this.ExistsInDatabase = true;
                                    }
                                }

                            }
                        }
                        connection.Close();
                    }
                }
                if (!ret)
                {
                    Clear();
                }

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Saves a new stage under this weed, copying values from the given stage by way of
        /// SetParent. The argument must be a WeedStage, or the cast throws. A source whose weed has
        /// an empty ID is refused.
        /// </summary>
        public bool CopyWeedStage(IWeedStage weedstage)
        {
            if (weedstage.Weed.WeedID != Guid.Empty)
            {
                WeedStage ws = new WeedStage(DBInfo, this);
                ws.SetParent((WeedStage)weedstage);
                return ws.Save();
            }
            return false;
        }
        /// <summary>
        /// This UPDATE never writes the category column.
        /// </summary>
        private bool UpdateSaved( bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string sql = "UPDATE weeds SET weedname=@weedname,deleted=@deleted,obsolete=@obsolete" +
                    " WHERE weedid=@weedid;";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@weedname", this.WeedName);
                        command.Parameters.AddWithValue("@weedid", this.WeedID);
                        long l1 = this.Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", l1);
                        long l2 = this.Obsolete ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", l2);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Weed_Changed(this.WeedID, CREventTypeVerb.Update);
                }
                ret = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// The INSERT writes no category or country, so those columns keep their table defaults for
        /// locally created weeds.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string sql = "INSERT INTO weeds (weedid,weedname,deleted,obsolete)" +
                    " VALUES (@weedid,@weedname,@deleted,@obsolete);";
                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@weedid", this.WeedID);
                        long l1 = this.Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", l1);
                        command.Parameters.AddWithValue("@weedname", this.WeedName);
                        long l4 = this.Obsolete ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", l4);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Weed_Changed(this.WeedID, CREventTypeVerb.Create);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }
        private void Clear()
        {
            WeedID = Guid.Empty;
            WeedName = "";
            Obsolete = false;
        }
        public bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays with deleted=1, and the weed's stages are cleared before its
        /// fields are reset.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                string sql = "Update weeds set deleted=1 WHERE weedid=@weedid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@weedid", this.WeedID);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // This runs before Clear, while WeedID still holds the deleted weed's ID. The
                // Destroy event after Clear carries Guid.Empty.
                ClearWeedStages();
                Clear();
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Weed_Changed(this.WeedID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            // ret is never set to true on success, so callers always get false.
            return ret;
        }
    }
    [Attribute_SyncObjectName_Revision("weeds")]
    public class Weed_Sync : IObj_Sync
    {
        public Weed_Sync()
        {
            ObjectName = "weed";
            ObjectNamePlural = "weeds";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            Weed weed = new Weed(revision.DBInfo, revision.RowID);
            weed.WeedID = revision.RowID;
            return ToSyncObject(weed, revision);
        }
        /// <summary>
        /// Builds the V1 record even though version 2 revisions can be received. A deleted weed is
        /// sent with only its ID.
        /// </summary>
        public object ToSyncObject(Weed weed, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_Weed_V1 s1 = new Obj_Weed_V1();
                s1.WeedID = weed.WeedID;
                if (!weed.Deleted && !revision.Deleted)
                {
                    s1.WeedName = weed.WeedName;
                    s1.WeedTypeID = weed.WeedTypeID;
                    s1.Obsolete = weed.Obsolete;
                }
                ret = s1;
            }
            catch { }
            return ret;
        }
    }
}
