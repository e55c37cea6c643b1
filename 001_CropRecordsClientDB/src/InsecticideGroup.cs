/*
 * Persists insecticide groups in a SQLite table and supports reordering them. InsecticideGroup
 * loads one row by ID. To save, it checks whether the ID exists and runs an UPDATE or an INSERT;
 * to delete, it sets deleted to 1. Each of these steps opens its own connection while holding the
 * lock on typeof(DatabaseLocker), and each change raises InsecticideGroup_Changed when DBInfo has
 * an event source. InsecticideGroup_FastUpdate carries the same columns for batch writes through a
 * shared command wrapper using INSERT OR REPLACE. The InsecticideGroup_Manager extensions swap
 * SortOrder with a neighbour and save both rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using NLog;
using CropRecordsPCL.Models;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class InsecticideGroup : BaseRow, IInsecticideGroup
    {
        /// <summary>
        /// Returns the group ID, so it is Guid.Empty until a load succeeds or a save assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return InsecticideGroupID;
        }

        public Guid InsecticideGroupID { get; set; } = Guid.Empty;
        public string InsecticideGroupName { get; set; } = "";
        /// <summary>
        /// Defaults to the current UTC tick count, so an object created later starts with a larger
        /// value.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public InsecticideGroup(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the ID is Guid.Empty or no row matches, ClearObject resets the fields and the ID
        /// stays Guid.Empty.
        /// </summary>
        public InsecticideGroup(DBInfo dbinfo, Guid cropHealthID)
        {
            init();
            DBInfo = dbinfo;

            Load(cropHealthID);
        }

        /// <summary>
        /// Sets the names BaseRow holds for this row type; both constructors call it before
        /// anything else.
        /// </summary>
        void init()
        {
            TableName = "insecticidegroups";
            ObjectName = "insecticidegroup";
        }

        /// <summary>
        /// Returns true only when a row was found. Database errors are not caught here and
        /// propagate to the constructor's caller.
        /// </summary>
        bool Load(Guid insecticidegroupID)
        {
            bool b = false; //True if load worked, false otherwise

            if (insecticidegroupID != Guid.Empty)
            {
                // Load, save and delete all take this same lock object, so those database steps
                // from different threads in the process run one at a time.
                lock (typeof(DatabaseLocker))
                {
                    string s = "SELECT * FROM insecticidegroups WHERE insecticidegroupid=@insecticidegroupid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(s, connection))
                        {
                            cmd.Parameters.AddWithValue("@insecticidegroupid", insecticidegroupID);

                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                // Only the first matching row is used.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];

                                    //underlying properties
                                    InsecticideGroupID = insecticidegroupID;
                                    InsecticideGroupName = row["insecticidegroupname"].ToString();

                                    // Unboxing to Int64 requires these columns to hold integers; a
                                    // null or another stored type makes the cast throw. Any
                                    // non-zero deleted value counts as deleted.
                                    Int64 deleted = (Int64)row["deleted"];
                                    Deleted = (deleted != 0);
                                    SortOrder = (Int64)row["sortorder"];

                                    b = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            if (!b)
            {
                // A failed load also wipes any name set earlier and gives SortOrder a fresh tick
                // value.
                ClearObject();
            }

            return b;
        }

        void ClearObject()
        {
            InsecticideGroupID = Guid.Empty;
            InsecticideGroupName = "";
            SortOrder = DateTime.UtcNow.Ticks;
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Calls SaveObject(false), so unlike Save() it does not call NewRevision; the sync factory
        /// uses this overload for received changes.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// An empty ID is first replaced by a new GUID, so the first save of a fresh object always
        /// inserts. Any exception, including one from the existence check, is logged and returns
        /// false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (InsecticideGroupID == Guid.Empty)
                {
                    InsecticideGroupID = Guid.NewGuid();
                }

                bool bExists = false;

                lock (typeof(DatabaseLocker))
                {
                    string sel = "Select insecticidegroupid From insecticidegroups WHERE insecticidegroupid=@insecticidegroupid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    using (SQLiteCommand cmd = new SQLiteCommand(sel, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@insecticidegroupid", InsecticideGroupID);

                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                bExists = true;
                            }
                        }
                        connection.Close();
                    }
                }

                // Runs an UPDATE when the ID is already present, even if the row is soft-deleted,
                // and an INSERT otherwise.
                if (bExists)
                {
                    b = UpdateSaved(AddRevision);
                }
                else
                {
                    b = InsertNew(AddRevision);
                }

            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }
            return b;
        }

        /// <summary>
        /// Writes the name, deleted flag and sort order for the current ID; an update never changes
        /// the ID itself. With AddRevision true, NewRevision is called first.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (AddRevision) { NewRevision(); }

                lock (typeof(DatabaseLocker))
                {
                    string upd = "UPDATE insecticidegroups SET insecticidegroupname=@insecticidegroupname,deleted=@deleted,sortorder=@sortorder " +
                                  " WHERE insecticidegroupid=@insecticidegroupid;";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(upd, connection))
                        {
                            cmd.Parameters.AddWithValue("@insecticidegroupname", InsecticideGroupName);

                            cmd.Parameters.AddWithValue("@insecticidegroupid", InsecticideGroupID);

                            // SQLite has no separate boolean type, so the flag is stored as 1 or
                            // 0, and Load reads any non-zero value back as true.
                            Int64 deleted = (Deleted) ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleted);

                            cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                            cmd.ExecuteNonQuery();
                        }
                        connection.Close();

                        ExistsInDatabase = true;

                        // Listeners are notified only after the connection closes and only when
                        // DBInfo has an event source; this sends Update, and InsertNew sends
                        // Create.
                        if (DBInfo.CREventSource != null)
                        {
                            DBInfo.CREventSource.InsecticideGroup_Changed(InsecticideGroupID, CREventTypeVerb.Update);
                        }
                    }
                }
                b = true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }
            return b;
        }

        /// <summary>
        /// Writes the same columns as UpdateSaved for an ID that SaveObject has just found absent.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (AddRevision) { NewRevision(); }

                lock (typeof(DatabaseLocker))
                {
                    string ins = "INSERT INTO insecticidegroups (insecticidegroupid,deleted,insecticidegroupname,sortorder) " +
                               " VALUES (@insecticidegroupid,@deleted,@insecticidegroupname,@sortorder);";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(ins, connection))
                        {
                            cmd.Parameters.AddWithValue("@insecticidegroupname", InsecticideGroupName);
                            cmd.Parameters.AddWithValue("@insecticidegroupid", InsecticideGroupID);

                            Int64 deleted = (Deleted) ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleted);

                            cmd.Parameters.AddWithValue("@sortorder", SortOrder);

                            cmd.ExecuteNonQuery();
                        }
                        connection.Close();

                        ExistsInDatabase = true;

                        if (DBInfo.CREventSource != null)
                        {
                            DBInfo.CREventSource.InsecticideGroup_Changed(InsecticideGroupID, CREventTypeVerb.Create);
                        }
                    }
                }
                b = true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }
            return b;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted = 1. When requested,
        /// NewDeletedRevision runs before the row is touched.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            Boolean b = false;

            try
            {
                if (AddRevision) { NewDeletedRevision(); }

                Guid deletedID = InsecticideGroupID;

                lock (typeof(DatabaseLocker))
                {
                    string s = "Update insecticidegroups set deleted = 1 WHERE insecticidegroupid=@insecticidegroupid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    using (SQLiteCommand cmd = new SQLiteCommand(s, connection))
                    {
                        connection.Open();

                        cmd.Parameters.AddWithValue("@insecticidegroupid", InsecticideGroupID);

                        cmd.ExecuteNonQuery();
                        // ClearObject empties the ID before the Destroy event below is raised, so
                        // that event carries the ID kept in deletedID.
                        ClearObject();
                        connection.Close();
                    }
                }

                // Deleted is set after ClearObject, so the cleared object still reports itself as
                // deleted.
                Deleted = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.InsecticideGroup_Changed(deletedID, CREventTypeVerb.Destroy);
                }
                
                b = true;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error(e.ToString());

                b = false;
            }

            return b;
        }
    }

    /// <summary>
    /// One queued row for a batch write. Unlike InsecticideGroup, it has public fields and does no
    /// load or existence check.
    /// </summary>
    public class InsecticideGroup_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public bool Deleted = false;
        public Guid UniqueRowID => InsecticideGroupID;
        /// <summary>
        /// With ReuseCommand false, any existing Cmd1 is disposed and rebuilt with the statement
        /// below and four parameters in a fixed order. With ReuseCommand true, Cmd1 must already
        /// hold that command, because only the values are set.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;
            Int64 deleted;

            if (!ReuseCommand)
            {
                //clear all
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
                // INSERT OR REPLACE replaces a row that conflicts on a unique key instead of
                // failing, so this path skips the SELECT that SaveObject runs.
                string ins = "INSERT OR REPLACE INTO insecticidegroups (insecticidegroupid,deleted,insecticidegroupname,sortorder) "
                   + " VALUES (@insecticidegroupid,@deleted,@insecticidegroupname,@sortorder);";
                cmd.CommandText = ins;
                SQLiteParameter param1 = cmd.CreateParameter();
                SQLiteParameter param2 = cmd.CreateParameter();
                SQLiteParameter param3 = cmd.CreateParameter();
                SQLiteParameter param4 = cmd.CreateParameter();
                param1.ParameterName = "@insecticidegroupid";
                param2.ParameterName = "@deleted";
                param3.ParameterName = "@insecticidegroupname";
                param4.ParameterName = "@sortorder";
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);
            }
            // Values are set by index, following the Add order above: 0 is the id, 1 deleted, 2
            // the name and 3 the sort order.
            cmd.Parameters[0].Value = InsecticideGroupID;
            deleted = (Deleted) ? 1 : 0; cmd.Parameters[1].Value = deleted;
            cmd.Parameters[2].Value = InsecticideGroupName;
            cmd.Parameters[3].Value = SortOrder;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Orders rows by table name using a natural-order string comparison, so sorting a mixed
        /// list places rows of the same table together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

        public string TableName { get; set; } = "insecticidegroups";
        public Guid InsecticideGroupID = Guid.Empty;
        public string InsecticideGroupName = "";
        public Int64 SortOrder = DateTime.UtcNow.Ticks;

        /// <summary>
        /// Uses local time, while SortOrder defaults to UTC ticks.
        /// </summary>
        public DateTime DateCreated = DateTime.Now;
    }

    public class InsecticideGroup_EventArgs : CR_EventArgs
    {
        public Guid InsecticideGroupID = Guid.Empty;
    }

    public static class InsecticideGroup_Manager
    {
        /// <summary>
        /// Walks the list from Common.InsecticideGroups, remembering the previous entry. On
        /// reaching this ID, it swaps sort orders with that entry and saves both with revisions.
        /// Example: previous 100 and this 200 give this 100 and previous 200. Returns false when
        /// the ID is first in the list or absent.
        /// </summary>
        public static bool MoveUp(this InsecticideGroup insecticideGroup)
        {
            bool b = false;

            List<InsecticideGroup> li = Common.InsecticideGroups(insecticideGroup.DBInfo);

            InsecticideGroup last = null;
            foreach (InsecticideGroup fg in li)
            {
                if (fg.InsecticideGroupID == insecticideGroup.InsecticideGroupID)
                {
                    if (last == null) { break; }

                    //found it, swap this with the last one
                    Int64 lastsort = last.SortOrder;
                    Int64 thiessort = insecticideGroup.SortOrder;

                    // Equal values would make the swap change nothing, so the neighbour gets one
                    // more: both at 500 give this 500 and previous 501.
                    if (lastsort == thiessort)
                    {
                        thiessort++;
                    }
                    insecticideGroup.SortOrder = lastsort; last.SortOrder = thiessort;
                    // The argument object is saved, not the matching list entry, so its current
                    // name and deleted flag are written as well.
                    insecticideGroup.Save(); last.Save();
                    b = true;
                    break;
                }
                last = fg;
            }
            return b;
        }

        /// <summary>
        /// Mirrors MoveUp: once the entry with this ID is seen, the next entry's sort order is
        /// swapped with it. Example: this 200 and next 300 give next 200 and this 300. Returns
        /// false when the ID is last or absent.
        /// </summary>
        public static bool MoveDown(this InsecticideGroup insecticideGroup)
        {
            bool b = false;

            List<InsecticideGroup> li = Common.InsecticideGroups(insecticideGroup.DBInfo);
            bool doNext = false;
            foreach (InsecticideGroup fg in li)
            {
                if (doNext)
                {
                    //found it, swap this with the next one
                    Int64 nextsort = fg.SortOrder;
                    Int64 thiessort = insecticideGroup.SortOrder;

                    // On a tie the moving item takes one more: both at 500 give next 500 and this
                    // 501.
                    if (nextsort == thiessort)
                    {
                        nextsort++;
                    }
                    fg.SortOrder = thiessort; insecticideGroup.SortOrder = nextsort;
                    fg.Save(); insecticideGroup.Save();
                    b = true;
                    break;
                }

                if (fg.InsecticideGroupID == insecticideGroup.InsecticideGroupID)
                {
                    doNext = true;
                }
            }

            return b;
        }
    }
}
