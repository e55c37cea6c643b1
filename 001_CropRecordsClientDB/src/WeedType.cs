/*
 * Stores and syncs weed types in local SQLite and links them to their weeds. Incoming revisions
 * are deserialized into Obj_WeedType_V1 and applied either at once through a loaded WeedType and
 * Save(rev), or deferred by adding a WeedType_FastUpdate plus a Revision_FastUpdate to a batch
 * list. WeedType loads, inserts or updates, and soft-deletes one row, reporting each change
 * through WeedType_Changed when an event source exists. WeedType_Manager lists a type's weeds
 * filtered by country and moves types up or down by swapping sort orders. WeedType_Sync builds the
 * outgoing Obj_WeedType_V1 for a revision.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Entry point for received weedtype revisions. It forwards to the batch overload of the
    /// injected Obj_WeedType_V1_Factory, so this path queues writes and does not save.
    /// </summary>
    [Attribute_SyncObjectName_Received("weedtype")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_WeedType_Factory : IObj_Factory
    {
        Obj_WeedType_V1_Factory asm;
        public Obj_WeedType_Factory(Obj_WeedType_V1_Factory obj_WeedType_V1_Factory)
        {
            asm = obj_WeedType_V1_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return asm.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
        }
    }
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_WeedType_V1_Factory
    {
        /// <summary>
        /// Immediate path: deserializes the revision, loads any existing weed type, copies the
        /// incoming values over it and saves with the revision built from it. Returns an empty
        /// ProcessRevisionResult.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            // A revision whose ObjectData is not valid JSON for Obj_WeedType_V1 throws here, and
            // nothing in this method catches it.
            Obj_WeedType_V1 so = JsonConvert.DeserializeObject<Obj_WeedType_V1>(revision.ObjectData);
            //check if this is a new entry or one to update.
            var weedtype = new WeedType(revision.DBInfo, so.WeedTypeID);
            // When no row exists, Load inside the constructor clears WeedTypeID, so the incoming
            // ID is set again here so that SaveObject inserts under that ID instead of a new Guid.
            weedtype.WeedTypeID = so.WeedTypeID;

            if (!revision.Deleted)
            {
                weedtype.WeedTypeName = so.WeedTypeName;
                long l = 0;
                // SortOrder arrives as text. "250" gives 250, while text that does not parse
                // leaves l at 0, which places the type ahead of any positive sort order.
                long.TryParse(so.SortOrder, out l);
                weedtype.SortOrder = l;
                weedtype.SortOrder = l;
                weedtype.Obsolete = so.Obsolete;
            }
            // Copied whether or not the revision is a delete. For a delete, the other fields keep
            // their stored values, or the cleared defaults when the row is new.
            weedtype.Deleted = revision.Deleted;

            // create revision
            Revision rev = revision.ToDatabaseRevision(so.WeedTypeID, weedtype);
            // Save(rev) passes false to SaveObject, so no second revision is recorded on top of
            // the one built here.
            weedtype.Save(rev);

            return ret;
        }
        /// <summary>
        /// Batch path: reads nothing from the database. It builds a fast-update row from the
        /// incoming values alone and adds it and its revision to FastUpdates, in that order, for
        /// the caller to write later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            Obj_WeedType_V1 so = JsonConvert.DeserializeObject<Obj_WeedType_V1>(revision.ObjectData);

            // Fields not set below keep their defaults. A deleted revision therefore writes an
            // empty name, Obsolete false and the current tick count as the sort order when
            // replayed by INSERT OR REPLACE.
            WeedType_FastUpdate weedtype = new WeedType_FastUpdate();
            weedtype.WeedTypeID = so.WeedTypeID;

            if (!revision.Deleted)
            {
                weedtype.WeedTypeName = so.WeedTypeName;
                long l = 0;
                long.TryParse(so.SortOrder, out l);
                weedtype.SortOrder = l;
                weedtype.SortOrder = l;
                weedtype.Obsolete = so.Obsolete;
            }
            weedtype.Deleted = revision.Deleted;

            // create revision
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(so.WeedTypeID, weedtype.TableName);


            FastUpdates.Add(weedtype);
            FastUpdates.Add(rev);
            return ret;
        }
    }
    /// <summary>
    /// Row object for one weedtypes row, keyed by WeedTypeID. It follows the same load, save and
    /// soft-delete flow as Weed, plus a SortOrder used for ordering.
    /// </summary>
    public class WeedType : BaseRow, CropRecordsPCL.Models.IWeedType
    {
        public Guid WeedTypeID { get; set; } = Guid.Empty;
        public string WeedTypeName { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC ticks, so a new type sorts after types created earlier until
        /// it is moved.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;
        public bool Obsolete { get; set; }
        public override Guid RowID()
        {
            return WeedTypeID;
        }
        public WeedType(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        public WeedType(DBInfo dbinfo, Guid WeedTypeID)
        {
            init();
            DBInfo = dbinfo;
            Load(WeedTypeID);
        }
        private void init()
        {
            this.TableName = "weedtypes";
            this.ObjectName = "weedtype";
        }
        /// <summary>
        /// Records a new revision and returns whether the write succeeded.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// An empty ID is replaced with a new Guid, so the existence check finds nothing and
        /// InsertNew runs. An existing key, deleted or not, leads to UpdateSaved. Exceptions are
        /// logged and give false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (this.WeedTypeID == Guid.Empty)
                {
                    this.WeedTypeID = Guid.NewGuid();
                }
                bool exists = false;
                string sql2 = "SELECT weedtypeid FROM weedtypes WHERE weedtypeid=@weedtypeid";
                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql2, connection))
                    {
                        command.Parameters.AddWithValue("@weedtypeid", this.WeedTypeID);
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
                    ret = UpdateSaved(AddRevision);
                }
                else
                {
                    ret = InsertNew(AddRevision);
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
        /// Loads name, sort order and both flags for the ID. An empty ID or a missing row clears
        /// the object and returns false. Integer columns are unboxed as long, so a value stored as
        /// another type throws and is logged.
        /// </summary>
        public bool Load(Guid WeedTypeIDToLoad)
        {
            bool ret = false;
            try
            {
                if (WeedTypeIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM weedtypes WHERE weedtypeid=@weedtypeid";
                    using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (var command = new SQLiteCommand(sql, connection))
                        {
                            command.Parameters.AddWithValue("@weedtypeid", WeedTypeIDToLoad);
                            using (var datatable = new System.Data.DataTable())
                            {
                                using (var adapter = new SRSQLiteDataAdapter(command, TimingLogger))
                                {
                                    adapter.Fill(datatable);
                                    if (datatable != null && datatable.Rows.Count > 0)
                                    {
                                        DataRow r = datatable.Rows[0];
                                        this.WeedTypeID = WeedTypeIDToLoad;
                                        this.WeedTypeName = r["weedtypename"].ToString();
                                        // Read straight as long. A NULL sortorder would not unbox
                                        // and would throw.
                                        this.SortOrder = (long)r["sortorder"];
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
                // Also runs for an empty ID, so the object never keeps an earlier row's values
                // under a failed load.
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
        /// The revision is recorded before the write, so a failed UPDATE can leave a revision
        /// without a change.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                // Rewrites name, sort order and both flags for the current ID. The event below is
                // raised only after the statement returns.
                string sql = "UPDATE weedtypes SET weedtypename=@weedtypename,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete" +
                    "  WHERE weedtypeid=@weedtypeid;";
                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@weedtypename", this.WeedTypeName);
                        command.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        command.Parameters.AddWithValue("@weedtypeid", this.WeedTypeID);
                        long l1 = this.Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", l1);
                        long l4 = this.Obsolete ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", l4);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedType_Changed(this.WeedTypeID, CREventTypeVerb.Update);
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
        /// Plain INSERT, so an existing weedtypeid breaks weedtypes_pkey, throws and returns false
        /// after logging. SaveObject's existence check routes existing keys to UpdateSaved instead.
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
                string sql = "INSERT INTO weedtypes (weedtypeid,weedtypename,deleted,obsolete,sortorder)" +
                    " VALUES (@weedtypeid,@weedtypename,@deleted,@obsolete,@sortorder);";
                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@weedtypeid", this.WeedTypeID);
                        long l1 = this.Deleted ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", l1);
                        command.Parameters.AddWithValue("@weedtypename", this.WeedTypeName);
                        long l4 = this.Obsolete ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", l4);
                        command.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedType_Changed(this.WeedTypeID, CREventTypeVerb.Create);
                }
                // Returns true straight from the try block once the insert and the optional event
                // are done.
                return true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Empties the ID and name, sets SortOrder to the current ticks and clears Obsolete.
        /// Deleted is not touched, which lets Delete set it afterwards.
        /// </summary>
        private void Clear()
        {
            WeedTypeID = Guid.Empty;
            WeedTypeName = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }
        public bool Delete()
        {
            // Default delete that records a deleted revision first.
            return Delete( true);
        }
        /// <summary>
        /// Soft delete: the row stays with deleted=1. Clear runs before the Destroy event, but the
        /// event still carries the deleted ID.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision)
                {
                    // The deleted revision is recorded before the UPDATE, so a failed write can
                    // leave that revision without a matching change.
                    NewDeletedRevision();
                }
                string sql = "Update weedtypes set deleted=1 WHERE weedtypeid=@weedtypeid";
                using (var connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@weedtypeid", this.WeedTypeID);
                        command.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                Guid deletedID = this.WeedTypeID;
                Clear();
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedType_Changed( deletedID, CREventTypeVerb.Destroy);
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
    }
    /// <summary>
    /// Flat copy of a weedtypes row for batch writes. Callers fill the fields, then FastInsert2
    /// binds them to the shared Cmd1 and executes.
    /// </summary>
    public class WeedType_FastUpdate : IBaseRow_FastUpdate
    {
        public bool Obsolete = false;
        public bool Deleted = false;
        public Guid UniqueRowID => WeedTypeID;
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cs = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = cs.Cmd1;
            // With ReuseCommand true, Cmd1 must already hold this weedtypes statement and its five
            // parameters from an earlier call on the same wrapper.
            if (!ReuseCommand)
            {
                // Initialize the INSERT statement with basic parameters (no subqueries)
                if (cs.Cmd1 == null)
                {
                    cs.Cmd1 = cs.Connection.CreateCommand();
                }
                else
                {
                    cs.Cmd1.Dispose();
                    cs.Cmd1 = cs.Connection.CreateCommand();
                }

                cmd = cs.Cmd1;
                cmd.Parameters.Clear();
                // OR REPLACE overwrites an existing row with the same weedtypeid, so inserts and
                // updates share one statement.
                string insertQuery = "INSERT OR REPLACE INTO weedtypes (weedtypeid,weedtypename,deleted,obsolete,sortorder) VALUES (@weedtypeid,@weedtypename,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = insertQuery;

                // Now add parameters once, not per-row
                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param3 = cmd.CreateParameter();
                var param4 = cmd.CreateParameter();
                var param5 = cmd.CreateParameter();
                param1.ParameterName = "@weedtypeid";
                param2.ParameterName = "@weedtypename";
                param3.ParameterName = "@deleted";
                param4.ParameterName = "@obsolete";
                param5.ParameterName = "@sortorder";
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
                cmd.Parameters.Add(param5);
            }

            // Update the parameters with values from the current row
            cmd.Parameters[0].Value = WeedTypeID;
            cmd.Parameters[1].Value = this.WeedTypeName;

            // Convert booleans to integers
            long l1 = this.Deleted ? 1 : 0;
            cmd.Parameters[2].Value = l1;

            long l2 = this.Obsolete ? 1 : 0;
            cmd.Parameters[3].Value = l2;

            cmd.Parameters[4].Value = this.SortOrder;

            // Execute the insert command
            cmd.ExecuteNonQuery();

        }
        /// <summary>
        /// Compares only table names, so sorting a batch places all weedtypes entries together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        public string TableName { get; set; } = "weedtypes";
        public Guid WeedTypeID = Guid.Empty;
        public string WeedTypeName = "";
        public long SortOrder = DateTime.UtcNow.Ticks;
    }
    public class WeedType_EventArgs : CR_EventArgs
    {
        public Guid WeedTypeID = Guid.Empty;
    }
    public static class WeedType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Adds the statement to the list and does not run it. weedtypename uses COLLATE
            // NOCASE, so comparisons and sorting on it ignore case.
            ChangesToMake.Add("CREATE TABLE weedtypes(weedtypeid GUID NOT NULL,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,weedtypename Text COLLATE NOCASE,CONSTRAINT weedtypes_pkey PRIMARY KEY (weedtypeid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    public static class WeedType_Manager
    {
        /// <summary>
        /// Returns the type's weeds that are neither deleted nor obsolete and that match the
        /// country, ordered by name. Each result is a new Weed, so each one costs its own Load
        /// query.
        /// </summary>
        public static List<Weed> Weeds(this WeedType weedType,string Country)
        {

            List<Weed> ret = new List<Weed>();
            // Retrieve standard values
            string CommonQuery = "SELECT * FROM weeds WHERE (weedtypeid=@weedtypeid) AND (deleted = 0) and (obsolete=0) and (country=@country) ORDER BY weedname";
            // For "Canada" or an empty country, weeds with an empty country are included too.
            // Example: "Canada" matches rows with 'Canada' or ''. "" matches only ''. Any other
            // country, such as "France", matches only that exact value.
            if ((Country == "Canada") || (Country == ""))
                CommonQuery  = "SELECT * FROM weeds WHERE (weedtypeid=@weedtypeid) AND (deleted = 0) and (obsolete=0) and ((country=@country) or (country='')) ORDER BY weedname";
            using (var connection = new SQLiteConnection(weedType.DBInfo.ConnectionString))
            {
                connection.Open();

                using (var command = new SQLiteCommand(CommonQuery, connection))
                {
                    command.Parameters.AddWithValue("@weedtypeid", weedType.WeedTypeID);
                    command.Parameters.AddWithValue("@country", Country);
                    using (DataTable datatable = new DataTable())
                    {
                        using (var adapter = new SRSQLiteDataAdapter(command, weedType.TimingLogger))
                        {
                            adapter.Fill(datatable);
                            if (datatable != null && datatable.Rows.Count > 0)
                            {
                                foreach (DataRow r in datatable.Rows)
                                {
                                    // Unboxed directly as a Guid, unlike Weed.Load, which parses
                                    // the text form. This relies on the provider returning the
                                    // GUID column as a Guid.
                                    Guid weedid = (Guid)r["weedid"];
                                    ret.Add(new Weed(weedType.DBInfo,weedid));
                                }
                            }
                        }

                    }
                }
                connection.Close();
            }
            return ret;
        }
        /// <summary>
        /// Walks the types in the order Common.WeedTypes returns them and swaps sort orders with
        /// the type just before this one, saving both. Example: X=100 and Y=200; moving Y up gives
        /// Y=100 and X=200. Returns false when the type is first or not found.
        /// </summary>
        public static bool MoveUp(this WeedType weedType)
        {
            bool ret = false;

            List<WeedType> Ilist = Common.WeedTypes(weedType.DBInfo);
            WeedType? ws2 = null;
            foreach (var ws in Ilist)
            {
                if (ws.WeedTypeID == weedType.WeedTypeID)
                {
                    if (ws2 == null)
                    {
                        break;
                    }
                    long t1 = ws2.SortOrder;
                    long t2 = weedType.SortOrder;
                    // A tie would make the swap change nothing, so the value given to the earlier
                    // type is raised by one. With both at 150, this type gets 150 and the earlier
                    // one 151.
                    if (t1 == t2)
                        t2++;
                    weedType.SortOrder = t1;
                    ws2.SortOrder = t2;
                    weedType.Save();
                    ws2.Save();
                    ret = true;
                    break;
                }
                ws2 = ws;
            }
            return ret;
        }
        /// <summary>
        /// Swaps sort orders with the type just after this one in the Common.WeedTypes order and
        /// saves both. Example: X=100 and Y=200; moving X down gives Y=100 and X=200. With a tie at
        /// 150, the next type gets 150 and this one 151. Returns false when last or not found.
        /// </summary>
        public static bool MoveDown(this WeedType weedType)
        {
            bool ret = false;
            List<WeedType> Ilist = Common.WeedTypes(weedType.DBInfo);
            bool MoveOn = false;
            foreach (var ws in Ilist)
            {
                if (MoveOn)
                {

                    long t1 = ws.SortOrder;
                    long t2 = weedType.SortOrder;
                    if (t1 == t2)
                        t1++;
                    ws.SortOrder = t2;
                    weedType.SortOrder = t1;
                    ws.Save();
                    weedType.Save();
                    ret = true;
                    break;
                }
                if (ws.WeedTypeID == weedType.WeedTypeID)
                {
                    MoveOn = true;

                }
            }
            return ret;
        }
    }
    [Attribute_SyncObjectName_Revision("weedtypes")]
    public class WeedType_Sync : IObj_Sync
    {
        public WeedType_Sync()
        {
            ObjectName = "weedtype";
            ObjectNamePlural = "weedtypes";
            LatestVersion = 1;
        }
        /// <summary>
        /// The sync object is built from the stored row for the revision's ID.
        /// </summary>
        protected override object GetSyncObject(Revision revision)
        {
            WeedType weedType = new WeedType(revision.DBInfo, revision.RowID);
            // The revision's ID is set again because a failed Load clears WeedTypeID, and the
            // outgoing object must still name the row.
            weedType.WeedTypeID = revision.RowID;
            return ToSyncObject(weedType, revision);
        }
        public object ToSyncObject(WeedType weedtype, Revision revision)
        {
            object ret = null;
            try
            {
                Obj_WeedType_V1 s1 = new Obj_WeedType_V1();
                s1.WeedTypeID = weedtype.WeedTypeID;
                // A deleted type or revision sends only the ID; name, Obsolete and SortOrder keep
                // the defaults of Obj_WeedType_V1.
                if (!weedtype.Deleted && !revision.Deleted)
                {
                    s1.WeedTypeName = weedtype.WeedTypeName;
                    s1.Obsolete = weedtype.Obsolete;
                    s1.SortOrder = weedtype.SortOrder.ToString();
                }
                ret = s1;
            }
            catch { }
            return ret;
        }
    }
}
