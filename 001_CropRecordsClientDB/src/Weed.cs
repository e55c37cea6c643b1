/*
 * Stores and reads weed records in a local SQLite database. Weed is a row object: it loads one row
 * by ID, decides on save whether to UPDATE or INSERT, soft-deletes by setting deleted=1, and, when
 * DBInfo.CREventSource is set, reports each change through Weed_Changed. Weed_FastUpdate writes
 * the same columns for batch work through a command held by a shared wrapper that can be reused
 * across calls. Weed_DB supplies the CREATE TABLE statement. WeedManager adds extension methods
 * that list or delete a weed's non-deleted stages in sort order.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Row object for one weeds row, keyed by WeedID. DBInfo, Deleted, ExistsInDatabase and
    /// TimingLogger come from BaseRow. Every database method opens and closes its own connection
    /// from DBInfo.ConnectionString, so no connection is held between calls.
    /// </summary>
    public class Weed : BaseRow, IWeed
    {
        /// <summary>
        /// Returns Guid.Empty until a save assigns an ID or a successful Load sets one.
        /// </summary>
        override public Guid RowID()
        {
            return WeedID;
        }
        public bool Obsolete { get; set; } = false;
        public Guid WeedID { get; set; } = Guid.Empty;
        public Guid WeedTypeID { get; set; } = Guid.Empty;
        public string WeedName { get; set; } = "";
        public string Country { get; set; } = "";


        /// <summary>
        /// Runs no query, so the fields keep their defaults (empty IDs and strings, both flags
        /// false) until they are set or Load runs.
        /// </summary>
        public Weed(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads straight away. If no row matches, or WeedID is Guid.Empty, Load calls Clear, so
        /// the new object has WeedID empty and ExistsInDatabase false.
        /// </summary>
        public Weed(DBInfo dbinfo, Guid WeedID)
        {
            init();
            DBInfo = dbinfo;
            Load(WeedID);
        }

        void init()
        {
            // Both constructors call init before they set DBInfo, so TableName and ObjectName are
            // in place before Load runs in the second constructor.
            TableName = "weeds";
            ObjectName = "weed";
        }

        /// <summary>
        /// Asks SaveObject to record a new revision. The bool result of SaveObject is dropped here.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        public void Save(Revision rev)
        {
            // Passes false, so SaveObject, UpdateSaved and InsertNew make no NewRevision call on
            // this path.
            SaveObject(false);
        }

        /// <summary>
        /// Returns true only when the chosen UPDATE or INSERT finishes without an exception.
        /// Anything thrown, including from the existence check, is logged and gives false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                // A new object gets a fresh Guid here. That ID is not in the table yet, so the
                // check below finds no row and the save goes to InsertNew.
                if (WeedID == Guid.Empty)
                {
                    WeedID = Guid.NewGuid();
                }
                bool exist = false;
                // Looks up the primary key alone. Any returned row, even one with deleted=1, sends
                // the save to UpdateSaved, which writes the object's Deleted value back.
                String insertStatement = "Select weedid From weeds WHERE weedid=@weedid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(insertStatement, cnn))
                    {
                        cmd.Parameters.AddWithValue("@weedid", WeedID);
                        using (DataTable tab = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(tab);
                                if (tab != null && tab.Rows.Count > 0)
                                {
                                    exist = true;
                                }
                            }
                        }
                    }
                    cnn.Close();
                }
                if (exist)
                { 
                    Result = UpdateSaved(AddRevision);
                }
                else
                {
                    Result = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }
        public bool Reload()
        {
            return Load(WeedID);
        }
        /// <summary>
        /// Fills every field from the row whose weedid matches and sets ExistsInDatabase. Returns
        /// false and clears the object when the ID is empty or no row matches.
        /// </summary>
        public bool Load(Guid WeedIDToLoad)
        {
            bool Result = false;
            try
            {
                if (WeedIDToLoad != Guid.Empty)
                {
                    string SQL = "SELECT * FROM weeds WHERE weedid=@weedid";
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, cnn))
                        {
                            cmd.Parameters.AddWithValue("@weedid", WeedIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    if (tab != null && tab.Rows.Count > 0)
                                    {
                                        DataRow row = tab.Rows[0];
                                        WeedID = WeedIDToLoad;
                                        // The stored value is turned into text and parsed back
                                        // into a Guid. Text that does not parse throws, and the
                                        // catch below logs it and returns false.
                                        WeedTypeID = new Guid(row["weedtypeid"].ToString());
                                        WeedName = row["weedname"].ToString();
                                        // deleted and obsolete are unboxed as 64-bit integers,
                                        // matching the INTEGER columns, and any non-zero value
                                        // reads as true. A value stored as another type throws at
                                        // the cast.
                                        Int64 dr = (Int64)row["deleted"];
                                        Deleted = dr != 0;
                                        Int64 o = (Int64)row["obsolete"];
                                        Obsolete = o != 0;
                                        Country = row["country"].ToString();
                                        Result = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
                // Covers both an empty ID and a missing row, so a failed load never leaves values
                // from an earlier row behind the ID.
                if (!Result)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }
        /// <summary>
        /// Writes every column except the key for the current WeedID and then raises an Update
        /// event. Exceptions are logged and give false.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                DateTime dt = DateTime.Now.ToUniversalTime();
                string stm = "UPDATE weeds SET weedname=@weedname,weedtypeid=@weedtypeid,obsolete=@obsolete,deleted=@deleted,country=@country " +
                                                              " WHERE weedid=@weedid;";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(stm, cnn))
                    {
                        cmd.Parameters.AddWithValue("@weedname", WeedName);
                        cmd.Parameters.AddWithValue("@weedtypeid", WeedTypeID);
                        cmd.Parameters.AddWithValue("@weedid", WeedID);
                        // Booleans are stored as 1 or 0 in the INTEGER columns, the same encoding
                        // that Load reads back with != 0.
                        Int64 d = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", d);
                        Int64 o = (Obsolete == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", o);
                        cmd.Parameters.AddWithValue("@country", Country);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                // The event is raised only after ExecuteNonQuery returns, so listeners see a
                // change that has already been written.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Weed_Changed(WeedID, CREventTypeVerb.Update);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Plain INSERT with no OR REPLACE. A row that already has this weedid breaks the
        /// weeds_pkey constraint and throws, which is logged and gives false. SaveObject's
        /// existence check is what routes existing IDs away from this method.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                string stm = "INSERT INTO weeds (weedid,weedname,weedtypeid,obsolete,deleted,country) VALUES (@weedid,@weedname,@weedtypeid,@obsolete,@deleted,@country);";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(stm, cnn))
                    {
                        cmd.Parameters.AddWithValue("@weedid", WeedID);
                        Int64 d = (Deleted == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", d);
                        Int64 o = (Obsolete == true ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", o);
                        cmd.Parameters.AddWithValue("@weedname", WeedName);
                        cmd.Parameters.AddWithValue("@weedtypeid", WeedTypeID);
                        cmd.Parameters.AddWithValue("@country", Country);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    // Create rather than Update, so listeners can tell a new row from an edited
                    // one.
                    DBInfo.CREventSource.Weed_Changed(WeedID, CREventTypeVerb.Create);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Resets the ID, name, type and country and marks the object as not stored. Deleted and
        /// Obsolete keep their current values.
        /// </summary>
        void Clear()
        {
            WeedID = Guid.Empty;
            WeedName = "";
            WeedTypeID = Guid.Empty;
            Country = "";
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Default delete that records a deleted revision first.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        public bool Delete(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                // Soft delete: the row stays in the table. Queries that filter on deleted=0, such
                // as WeedType_Manager.Weeds, stop returning it, while Load still finds it and
                // reads Deleted as true.
                string DeleteCropRecord = "Update weeds set deleted=1 WHERE weedid=@weedid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(DeleteCropRecord, cnn))
                    {
                        cmd.Parameters.AddWithValue("@weedid", WeedID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Clear empties WeedID, so the ID is kept first for the Destroy event.
                Guid DeletedWeedID = WeedID;
                Clear();
                // Set after Clear so the emptied object still reports that it was deleted.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Weed_Changed(DeletedWeedID, CREventTypeVerb.Destroy);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                Result = false;
            }
            return Result;
        }
    }



    /// <summary>
    /// Flat copy of a weeds row for batch writes. It reads nothing from the database; callers fill
    /// the public fields and then call FastInsert2 on a command wrapper.
    /// </summary>
    public class Weed_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public string TableName { get; set; } = "weeds";
        public Guid UniqueRowID { get { return WeedID; } }
        public Guid WeedID = Guid.Empty;
        public Guid WeedTypeID = Guid.Empty;
        public string WeedName = "";
        public string Country = "";
        public bool Obsolete;
        public bool Deleted;

        /// <summary>
        /// Casts the wrapper to CommandWrapperSQLite, so any other ICommandWrapper throws
        /// InvalidCastException. With ReuseCommand false it disposes any old Cmd1, builds a new one
        /// on the wrapper's connection and adds six empty parameters. It then binds this row's
        /// values and executes.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = wrapper.Cmd1;
            // With ReuseCommand true nothing is prepared, so Cmd1 must already hold this weeds
            // statement from an earlier call on the same wrapper. A null Cmd1 throws, and a
            // command prepared for another table would be fed these values by position.
            if (!ReuseCommand)
            {
                if (wrapper.Cmd1 == null)
                {
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                else
                {
                    wrapper.Cmd1.Dispose();
                    wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                }
                cmd = wrapper.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE overwrites an existing row with the same weedid, so one call
                // covers both new and changed weeds.
                String insertStatement = "INSERT OR REPLACE INTO weeds (weedid,weedname,weedtypeid,obsolete,deleted,country) VALUES (@weedid,@weedname,@weedtypeid,@obsolete,@deleted,@country);";
                cmd.CommandText = insertStatement;
                SQLiteParameter para1 = cmd.CreateParameter();
                SQLiteParameter para2 = cmd.CreateParameter();
                SQLiteParameter para3 = cmd.CreateParameter();
                SQLiteParameter para4 = cmd.CreateParameter();
                SQLiteParameter para5 = cmd.CreateParameter();
                SQLiteParameter para6 = cmd.CreateParameter();
                para1.ParameterName = "@weedid";
                para2.ParameterName = "@weedname";
                para3.ParameterName = "@weedtypeid";
                para4.ParameterName = "@obsolete";
                para5.ParameterName = "@deleted";
                para6.ParameterName = "@country";
                cmd.Parameters.Add(para1);
                cmd.Parameters.Add(para2);
                cmd.Parameters.Add(para3);
                cmd.Parameters.Add(para4);
                cmd.Parameters.Add(para5);
                cmd.Parameters.Add(para6);
            }
            // Values are set by position, so these indexes must follow the order the parameters
            // were added in: weedid, weedname, weedtypeid, obsolete, deleted, country.
            cmd.Parameters[0].Value = WeedID;
            cmd.Parameters[1].Value = WeedName;
            cmd.Parameters[2].Value = WeedTypeID;
            Int64 o = (Obsolete == true ? 1 : 0);
            cmd.Parameters[3].Value = o;
            Int64 d = (Deleted == true ? 1 : 0);
            cmd.Parameters[4].Value = d;
            cmd.Parameters[5].Value = Country;
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Compares table names alone, so sorting a list of fast updates brings rows of the same
        /// table next to each other, and two rows of one table compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int i = CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
            return i;
        }
    }
    public class Weed_EventArgs : CR_EventArgs
    {
        /// <summary>
        /// ID of the weed the event refers to. It defaults to Guid.Empty when unset.
        /// </summary>
        public Guid WeedID = Guid.Empty;
    }

    public static class Weed_DB
    {
        /// <summary>
        /// Adds the statement to the caller's list and does not run it. COLLATE NOCASE on weedname
        /// makes comparisons and ORDER BY weedname ignore letter case.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE weeds(weedid GUID NOT NULL,weedtypeid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,weedname Text COLLATE NOCASE,country TEXT,CONSTRAINT weeds_pkey PRIMARY KEY (weedid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {

        }
    }

    public static class WeedManager
    {
        /// <summary>
        /// Calls Delete on each stage that WeedStages returns, which skips stages already marked
        /// deleted. Returns true whatever happens inside the individual deletes.
        /// </summary>
        public static bool DeleteAllWeedStages(this Weed weed)
        {
            List<WeedStage> Stages = weed.WeedStages();
            foreach (WeedStage weedStage in Stages)
            {
                weedStage.Delete();
            }
            return true;
        }

        /// <summary>
        /// Selects the weed's stages where deleted=0, ordered by sortorder, and builds one
        /// WeedStage per row from DBInfo and the row's weedstageid. Returns an empty list when
        /// there are none.
        /// </summary>
        public static List<WeedStage> WeedStages(this Weed weed)
        {
            List<WeedStage> Result = new List<WeedStage>();
            string SQL = "SELECT * FROM weedstages WHERE((weedid=@weedid) and (deleted=0)) ORDER BY sortorder;";
            using (SQLiteConnection cnn = new SQLiteConnection(weed.DBInfo.ConnectionString))
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, cnn))
                {
                    cmd.Parameters.AddWithValue("@weedid", weed.WeedID);
                    using (DataTable tab = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, weed.TimingLogger))
                        {
                            da.Fill(tab);
                            if (tab != null && tab.Rows.Count > 0)
                            {
                                foreach (DataRow row in tab.Rows)
                                {
                                    Guid WeedStageID = new Guid(row["weedstageid"].ToString());
                                    WeedStage ws = new WeedStage(weed.DBInfo, WeedStageID);
                                    Result.Add(ws);
                                }
                                // Returning here inside the using blocks still disposes the
                                // adapter, table, command and connection, so the Close call below
                                // is skipped without leaving the connection open.
                                return Result;
                            }
                        }
                    }
                }
                cnn.Close();
            }
            return Result;
        }
    }
}
