/*
 * Stores overall rating rows in a local SQLite table and applies incoming sync revisions to it. An
 * incoming revision reaches Obj_OverallRating_Factory, which hands it to
 * Obj_OverallRating_V1_Factory. That factory deserializes the JSON payload and, depending on the
 * overload, either queues an OverallRating_FastUpdate plus a database revision in the caller's
 * FastUpdates list, or loads an OverallRating and saves it at once. OverallRating reads and writes
 * one row per ID, each call on its own short-lived connection, and picks UPDATE or INSERT by first
 * checking whether the ID exists. OverallRating_FastUpdate writes through a command shared by the
 * caller using INSERT OR REPLACE, and OverallRating_DB supplies the CREATE TABLE statement that
 * both paths rely on.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The attribute ties this factory to received sync objects named "overallrating". It has no
    /// logic of its own and forwards each revision to the V1 factory held in asg, passing
    /// FastUpdates by reference so rows are appended to the caller's list.
    /// </summary>
    [Attribute_SyncObjectName_Received("overallrating")]
    [SRDISingleton]
    internal class Obj_OverallRating_Factory : IObj_Factory
    {
        Obj_OverallRating_V1_Factory asg = null;
        public Obj_OverallRating_Factory(Obj_OverallRating_V1_Factory obj_OverallRating_V1_Factory)
        {
            this.asg = obj_OverallRating_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return asg.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    [SRDISingleton]
    internal class Obj_OverallRating_V1_Factory
    {
        /// <summary>
        /// Applies a revision at once instead of queuing it. The constructor loads any existing row
        /// with that ID, the revision's fields are laid over it, and Save(Revision) writes without
        /// creating a further local revision. The returned result is a fresh ProcessRevisionResult
        /// with nothing set on it.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult reply = new ProcessRevisionResult();
            Obj_OverallRating_V1 syncobject = JsonConvert.DeserializeObject<Obj_OverallRating_V1>(revision.ObjectData);
            OverallRating OverallRating = new OverallRating(revision.DBInfo, syncobject.OverallRatingID);
            OverallRating.OverallRatingID = syncobject.OverallRatingID;
            // For a deleted revision the loaded values are kept and only Deleted changes, so the
            // stored row is marked deleted rather than blanked.
            if (!revision.Deleted)
            {
                OverallRating.Rating = syncobject.Rating;
                long value = 0;
                // A SortOrder that fails to parse leaves value at 0. For example, "42" gives 42,
                // while null or "abc" gives 0.
                long.TryParse(syncobject.SortOrder, out value);
                OverallRating.SortOrder = value;
                OverallRating.SortOrder = value;
                OverallRating.Obsolete = syncobject.Obsolete;
            }

            OverallRating.Deleted = revision.Deleted;
            Revision databaserev = revision.ToDatabaseRevision(syncobject.OverallRatingID, OverallRating);
            OverallRating.Save(databaserev);
            return reply;
        }

        /// <summary>
        /// Queued variant: nothing touches the database here. It builds an OverallRating_FastUpdate
        /// and the matching database revision and appends both to FastUpdates, row first, for the
        /// caller to write later.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var reply = new ProcessRevisionResult();
            var syncobject = JsonConvert.DeserializeObject<Obj_OverallRating_V1>(revision.ObjectData);
            var OverallRating = new OverallRating_FastUpdate();
            OverallRating.OverallRatingID = syncobject.OverallRatingID;
            // On a deleted revision only the ID and Deleted are set. Rating, Obsolete and
            // SortOrder keep the FastUpdate defaults ("", false, current UTC ticks), and the
            // INSERT OR REPLACE in FastInsert2 writes those defaults over the stored row.
            if (!revision.Deleted)
            {
                OverallRating.Rating = syncobject.Rating;
                long value = 0;
                long.TryParse(syncobject.SortOrder, out value);
                OverallRating.SortOrder = value;
                OverallRating.SortOrder = value;
                OverallRating.Obsolete = syncobject.Obsolete;
            }

            OverallRating.Deleted = revision.Deleted;
            var databaserev = revision.ToDatabaseRevisionFast(syncobject.OverallRatingID, OverallRating.TableName);
            FastUpdates.Add(OverallRating);
            FastUpdates.Add(databaserev);
            return reply;
        }
    }

    /// <summary>
    /// One overall rating row, bound to a database by DBInfo. TableName and ObjectName come from
    /// init, which both constructors call before anything else.
    /// </summary>
    public class OverallRating : BaseRow, IOverallRating
    {

        public Guid OverallRatingID { get; set; } = Guid.Empty;
        public string Rating { get; set; } = "";
        public bool Obsolete { get; set; } = false;
        /// <summary>
        /// New ratings default to the current UTC tick count, so unsaved ratings sort by creation
        /// time. Clear resets this value the same way.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public override Guid RowID()
        {
            return OverallRatingID;
        }

        public OverallRating(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Load runs from the constructor, so an ID that is empty or not in the table gives an
        /// object reset by Clear, with OverallRatingID left as Guid.Empty.
        /// </summary>
        public OverallRating(DBInfo dbinfo, Guid OverallRatingID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(OverallRatingID);
        }

        private void init()
        {
            TableName = "overallratings";
            ObjectName = "overallrating";
        }

        /// <summary>
        /// Save() records a new revision before writing. Save(Revision) writes without adding one,
        /// which is how a received revision is applied.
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
        /// Assigns a new Guid when the ID is empty. It then queries for the ID on a separate
        /// connection and calls UpdateSaved when a row exists or InsertNew otherwise. Any exception
        /// is logged and reported as false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool success = false;

            try
            {
                if (OverallRatingID == Guid.Empty)
                {
                    OverallRatingID = Guid.NewGuid();
                }
                bool needtoupdate = false;
                var select = "SELECT overallratingid FROM overallratings WHERE overallratingid=@overallratingid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(select, cn))
                    {
                        cmd.Parameters.AddWithValue("@overallratingid", OverallRatingID);

                        using (DataTable datatable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                da.Fill(datatable);
                                if (datatable != null && datatable.Rows.Count > 0)
                                {
                                    needtoupdate = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }
                if (needtoupdate)
                {
                    success = UpdateSaved(AddRevision);
                }
                else
                {
                    success = InsertNew(AddRevision);
                }
            }
            catch (Exception exp)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(exp.ToString());
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Reads the row for the given ID. SQLite returns INTEGER columns as long, so sortorder,
        /// deleted and obsolete are cast to long, and each flag becomes true for any nonzero value.
        /// Returns true and sets ExistsInDatabase only when a row is found.
        /// </summary>
        public bool Load(Guid OverallRatingIDToLoad)
        {
            bool success = false;
            try
            {
                if (OverallRatingIDToLoad != Guid.Empty)
                {
                    var select = "SELECT * FROM overallratings WHERE overallratingid=@overallratingid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(select, cn))
                        {
                            cmd.Parameters.AddWithValue("@overallratingid", OverallRatingIDToLoad);

                            using (DataTable datatable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                                {
                                    da.Fill(datatable);
                                    if (datatable != null && datatable.Rows.Count > 0)
                                    {
                                        var row = datatable.Rows[0];
                                        OverallRatingID = OverallRatingIDToLoad;

                                        Rating = row["rating"].ToString();
                                        SortOrder = (long)row["sortorder"];

                                        long deleted = (long)row["deleted"];
                                        Deleted = deleted != 0;

                                        long obsolete = (long)row["obsolete"];
                                        Obsolete = obsolete != 0;

                                        success = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                // An empty ID or a missing row resets the fields, so a failed lookup does not keep
                // values from an earlier row.
                if (success == false)
                {
                    Clear();
                }
            }
            catch (Exception exp)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(exp.ToString());
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Writes rating, sortorder, deleted and obsolete for the current ID, storing the flags as
        /// 1 or 0 to match the INTEGER columns. When AddRevision is set, NewRevision runs before
        /// the write.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                var query = "UPDATE overallratings SET rating=@rating,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete" + "  WHERE overallratingid=@overallratingid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        cmd.Parameters.AddWithValue("@rating", Rating);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                        cmd.Parameters.AddWithValue("@overallratingid", OverallRatingID);
                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        long obsolete = Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;

                success = true;
            }
            catch (Exception exp)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(exp.ToString());
                success = false;
            }

            return success;
        }
        /// <summary>
        /// Binds the same values as UpdateSaved but inserts a new row. The ID comes from
        /// SaveObject, which has already replaced an empty ID with a new Guid.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                var query = "INSERT INTO overallratings (overallratingid,rating,deleted,obsolete,sortorder) VALUES (@overallratingid,@rating,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, cn))
                    {
                        cmd.Parameters.AddWithValue("@overallratingid", OverallRatingID);
                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.Parameters.AddWithValue("@rating", Rating);
                        long obsolete = Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", obsolete);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;

                return true;
            }
            catch (Exception exp)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(exp.ToString());
                success = false;
            }

            return success;
        }
        /// <summary>
        /// Resets the value fields to their defaults but leaves Deleted and ExistsInDatabase as
        /// they were.
        /// </summary>
        private void Clear()
        {
            OverallRatingID = Guid.Empty;
            Rating = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1. Delete() also records a deleted
        /// revision first.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        public bool Delete(bool AddRevision)
        {
            bool success = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                var delete = "Update overallratings set deleted=1 WHERE overallratingid=@overallratingid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(delete, cn))
                    {
                        cmd.Parameters.AddWithValue("@overallratingid", OverallRatingID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }

                // Clear empties OverallRatingID, so after a delete this object no longer refers to
                // the row, and a later Save would insert under a new Guid.
                Clear();
                Deleted = true; success = true;
            }
            catch (Exception exp)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(exp.ToString());
                success = false;
            }

            return success;

        }
    }

    /// <summary>
    /// Queued form of an overall rating for the sync fast path. The V1 factory fills its plain
    /// fields, and it is written later through a command shared by the caller.
    /// </summary>
    public class OverallRating_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid OverallRatingID = Guid.Empty;
        public string Rating = "";
        public bool Obsolete = false;
        public long SortOrder = DateTime.UtcNow.Ticks;
        public bool Deleted;

        public Guid UniqueRowID { get { return OverallRatingID; } }
        public string TableName { get; set; } = "overallratings";

        /// <summary>
        /// With ReuseCommand false, any previous Cmd1 is disposed and a new command is prepared
        /// with five parameters. With ReuseCommand true, Cmd1 must already hold this same
        /// statement, because values are then set by position. Indices 0 to 4 follow the order the
        /// parameters were added: id, rating, deleted, obsolete, sortorder.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            var cmd = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE relies on the primary key on overallratingid, so a revision
                // for an existing ID replaces the whole row instead of failing.
                var update = "INSERT OR REPLACE INTO overallratings (overallratingid,rating,deleted,obsolete,sortorder) VALUES (@overallratingid,@rating,@deleted,@obsolete,@sortorder);";
                cmd.CommandText = update;

                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();
                var p5 = cmd.CreateParameter();
                p1.ParameterName = "@overallratingid";
                p2.ParameterName = "@rating";
                p3.ParameterName = "@deleted";
                p4.ParameterName = "@obsolete";
                p5.ParameterName = "@sortorder";
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);
                cmd.Parameters.Add(p5);
            }

            cmd.Parameters[0].Value = OverallRatingID;
            cmd.Parameters[1].Value = Rating;
            long deleted = Deleted ? 1 : 0;
            cmd.Parameters[2].Value = deleted;
            long obsolete = Obsolete ? 1 : 0;
            cmd.Parameters[3].Value = obsolete;
            cmd.Parameters[4].Value = SortOrder;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares only table names, so all rows of one table compare equal and sorting a mixed
        /// list groups them by table.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

    public static class OverallRating_DB
    {
        /// <summary>
        /// Only appends the statement to ChangesToMake; running it is left to the caller. rating
        /// uses NOCASE, so comparisons on it ignore letter case, and the flags and sortorder
        /// default to 0.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE overallratings(overallratingid GUID NOT NULL,sortorder  INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,rating Text COLLATE NOCASE,CONSTRAINT overallratings_pkey PRIMARY KEY (overallratingid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }

    }
}
