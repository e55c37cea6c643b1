/*
 * Stores row-spacing records in the local SQLite table rowspacings. Constructing a RowSpacing with
 * an ID loads that row. Save picks INSERT or UPDATE by first checking whether the ID exists, and
 * Delete only flags the row. Each successful write raises RowSpacing_Changed on
 * DBInfo.CREventSource when one is set. RowSpacing_FastUpdate writes the same columns through a
 * shared, reusable command with INSERT OR REPLACE, for batches queued by the sync factory.
 * RowSpacing_DB supplies the table's DDL and records re-download requests for the object type.
 * Each RowSpacing method opens and closes its own connection from DBInfo.ConnectionString.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// In-memory copy of one rowspacings row. RowSpacingID is the primary key; Guid.Empty means no
    /// ID yet, and SaveObject assigns a fresh GUID in that case.
    /// </summary>
    public class RowSpacing : BaseRow, IRowSpacing
    {
        public override Guid RowID() { return RowSpacingID; }
        public Guid RowSpacingID { get; set; } = Guid.Empty;
        public Guid ParentRowID { get; set; } = Guid.Empty;
        public string ParentRowType { get; set; } = "";
        public Guid CropID { get; set; } = Guid.Empty;
        public double RowSpacingValue { get; set; }        
        public string RowSpacingUnit { get; set; } = "";        
        /// <summary>
        /// Errors from Load, SaveObject, UpdateSaved, InsertNew and Delete are logged here; only
        /// SaveObject also rethrows.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();       

        public RowSpacing(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// This loads straight away. If the ID is not found, the object keeps that ID with cleared
        /// fields, so a later Save inserts a new row under the same ID.
        /// </summary>
        public RowSpacing(DBInfo dbinfo, Guid rowSpacingID)
        {
            init();
            DBInfo = dbinfo;
            Load(rowSpacingID);
        }
        /// <summary>
        /// Shared by both constructors so the table and object names are set before Load runs.
        /// </summary>
        private void init()
        {
            TableName = "rowspacings";
            ObjectName = "rowspacing";
        }

        /// <summary>
        /// Re-reads the current ID; if that row is gone, the fields are cleared and false is
        /// returned.
        /// </summary>
        public bool Reload()
        {
            return Load(RowSpacingID);
        }
        /// <summary>
        /// Returns true only when a row with that ID was read. The ID is stored before the query,
        /// so it survives a miss, and Guid.Empty skips the query and just clears. Fields are
        /// cleared on a miss but not when an exception is thrown. In that case they may hold
        /// earlier or partly loaded values, the error is logged and false is returned.
        /// </summary>
        public bool Load(Guid rowSpacingIDToLoad)
        {
            bool ret = false;
            try
            {
                RowSpacingID = rowSpacingIDToLoad;
                if (rowSpacingIDToLoad != Guid.Empty)
                {
                    string stm = "SELECT * FROM rowspacings WHERE rowspacingid=@rowspacingid";
                    using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(stm,con))
                        {
                            cmd.Parameters.AddWithValue("@rowspacingid", rowSpacingIDToLoad);
                            using (var dt = new DataTable())
                            {
                                using (var sda = new SQLiteDataAdapter(cmd))
                                {
                                    sda.Fill(dt);
                                    // Only the first row is used; rowspacingid is the primary key,
                                    // so at most one row can match.
                                    if (dt.Rows.Count > 0)
                                    {
                                        DataRow dr1 = dt.Rows[0];
                                        ret = LoadFromDataRow(dr1);
                                    }
                                }
                            }
                        }
                        con.Close();
                    }
                }
                if (ret == false) Clear();
            }
            catch (Exception ex) { logger.Error(ex.ToString()); }
            return ret;
        }

        /// <summary>
        /// Each cast needs the exact stored type: GUID columns as Guid, rowspacingvalue as double
        /// and deleted as a 64-bit integer. A NULL in one of those columns therefore throws
        /// InvalidCastException, which Load catches and logs. A NULL text column becomes an empty
        /// string through ToString, and any non-zero deleted value reads as true.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            RowSpacingID = (Guid)dr1["rowspacingid"];
            ParentRowID = (Guid)dr1["parentrowid"];
            ParentRowType = dr1["parentrowtype"].ToString();
            CropID  = (Guid)dr1["cropid"];            
            RowSpacingValue = (double)dr1["rowspacingvalue"];
            RowSpacingUnit = dr1["rowspacingunit"].ToString();           
            long deleted = (long)dr1["deleted"];
            Deleted = (deleted != 0);

            bool ret = true;
            ExistsInDatabase = true;
            return ret;
        }
        /// <summary>
        /// Resets every field except RowSpacingID and marks the object as not stored; TableName and
        /// DBInfo are left as they are.
        /// </summary>
        private void Clear()
        {
            ParentRowID = Guid.Empty;
            ParentRowType = "";
            CropID = Guid.Empty;
            RowSpacingValue = 0;
            RowSpacingUnit = "";
            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// The revision argument is not read. This overload saves without creating a new local
        /// revision, which suits changes applied from sync.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }
        /// <summary>
        /// For local edits: AddRevision true makes the write call NewRevision before the row is
        /// stored.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }
        /// <summary>
        /// Assigns a new GUID when the ID is empty, then queries for the ID and dispatches to
        /// UpdateSaved or InsertNew. Those two open a second connection while this one is still
        /// open. They catch their own errors and return false, so the rethrow here covers only the
        /// existence query and connection failures.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool ret = false;

            try
            {
                if (RowSpacingID == Guid.Empty) { RowSpacingID = Guid.NewGuid(); }
                bool fbwexists = false;
                string stm = "Select rowspacingid From rowspacings WHERE rowspacingid=@rowspacingid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(stm,con))
                    {
                        cmd.Parameters.AddWithValue("@rowspacingid", RowSpacingID);
                        using (var dt = new DataTable())
                        {
                            using (var sda = new SQLiteDataAdapter(cmd))
                            {
                                sda.Fill(dt);
                                if (dt.Rows.Count > 0) { fbwexists = true; }
                                if (fbwexists == true) ret = UpdateSaved(AddRevision);
                                else ret = InsertNew(AddRevision);
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                throw;
            }
            return ret;
        }
        /// <summary>
        /// Writes every column by ID, then sets ExistsInDatabase and raises an Update event.
        /// NewRevision runs before the SQL, so it has already been called if the UPDATE then fails.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision) NewRevision();
                string stm = "UPDATE rowspacings SET rowspacingid=@rowspacingid,parentrowid=@parentrowid,parentrowtype=@parentrowtype,cropid=@cropid,rowspacingvalue=@rowspacingvalue,rowspacingunit=@rowspacingunit,deleted=@deleted " +
                    " WHERE rowspacingid=@rowspacingid;";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(stm,con))
                    {
                        cmd.Parameters.AddWithValue("@rowspacingid", RowSpacingID);
                        cmd.Parameters.AddWithValue("@parentrowid", ParentRowID);
                        cmd.Parameters.AddWithValue("@parentrowtype", ParentRowType);
                        cmd.Parameters.AddWithValue("@cropid", CropID);
                        cmd.Parameters.AddWithValue("@rowspacingvalue", RowSpacingValue);
                        cmd.Parameters.AddWithValue("@rowspacingunit", RowSpacingUnit);                     
                        // deleted is stored as INTEGER 0 or 1, matching the long that
                        // LoadFromDataRow reads back.
                        long deletedint = (Deleted == false ? 0 : 1);
                        cmd.Parameters.AddWithValue("@deleted", deletedint);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                ExistsInDatabase = true;
                // The event is raised only after a successful write; an exception skips it and the
                // method returns false.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.RowSpacing_Changed(this.RowSpacingID, this.ParentRowID, this.ParentRowType, CREventTypeVerb.Update);                   
                }
                ret = true;
            }
            catch (Exception ex)
            {
                logger.Error("RowSpacing UpdateSaved Failed: " + ex.ToString());
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Uses the same column set and order as UpdateSaved but raises a Create event. SaveObject
        /// only calls it after finding no row with this ID, and any failure is logged with false
        /// returned.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision) NewRevision();
                string stm = "INSERT INTO rowspacings (rowspacingid,parentrowid,parentrowtype,cropid,rowspacingvalue,rowspacingunit,deleted) " +
                    "VALUES (@rowspacingid,@parentrowid,@parentrowtype,@cropid,@rowspacingvalue,@rowspacingunit,@deleted);";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(stm,con))
                    {
                        cmd.Parameters.AddWithValue("@rowspacingid", RowSpacingID);
                        cmd.Parameters.AddWithValue("@parentrowid", ParentRowID);
                        cmd.Parameters.AddWithValue("@parentrowtype", ParentRowType);
                        cmd.Parameters.AddWithValue("@cropid", CropID);
                        cmd.Parameters.AddWithValue("@rowspacingvalue", RowSpacingValue);
                        cmd.Parameters.AddWithValue("@rowspacingunit", RowSpacingUnit); 
                        long deletedint = (Deleted == false ? 0 : 1);
                        cmd.Parameters.AddWithValue("@deleted", deletedint);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.RowSpacing_Changed(this.RowSpacingID, this.ParentRowID, this.ParentRowType, CREventTypeVerb.Create);               
                }
                ret = true;
            }
            catch (Exception ex)
            {
                logger.Error("RowSpacing InsertNew Failed:" + ex.ToString());
                ret = false;
            }
            return ret;
        }
        public bool Delete() { return Delete(true); }
        /// <summary>
        /// Soft delete: the row stays and only deleted is set to 1, with AddRevision true calling
        /// NewDeletedRevision first. The method returns true and raises a Destroy event even if no
        /// row had this ID, because the UPDATE's affected count is not checked.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool ret = false;
            try
            {
                if (AddRevision) NewDeletedRevision();
                // Parent ID and type are copied before Clear wipes them, so the Destroy event
                // below still carries the values the row had.
                Guid deletedRowSpacingID = RowSpacingID;
                Guid deletedParentRowID = ParentRowID;
                string deletedParentRowType = ParentRowType;                
                string stm = "UPDATE rowspacings SET deleted=1 WHERE rowspacingid=@rowspacingid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(stm,con))
                    {
                        cmd.Parameters.AddWithValue("@rowspacingid", RowSpacingID);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                // Afterwards the object keeps its ID, has Deleted true and ExistsInDatabase false,
                // and its other fields are cleared.
                Clear();
                Deleted = true;
                ret = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.RowSpacing_Changed(deletedRowSpacingID, deletedParentRowID, deletedParentRowType, CREventTypeVerb.Destroy);                    
                }
            }
            catch (Exception ex) { logger.Error("RowSpacing Delete Failed: " + ex.ToString()); ret = false; }
            return ret;
        }
    }
    /// <summary>
    /// Payload describing which row spacing changed and which parent record it belongs to.
    /// </summary>
    public class RowSpacing_EventArgs : CR_EventArgs
    {
        public Guid RowSpacingID = Guid.Empty;
        public Guid ParentRowID = Guid.Empty;
        public string ParentRowType = "";
    }

    public static class RowSpacing_DB
    {
        /// <summary>
        /// Only appends the CREATE TABLE statement to the caller's list; nothing is executed here.
        /// The primary key on rowspacingid is what lets FastInsert2's INSERT OR REPLACE overwrite
        /// an existing row.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE rowspacings(rowspacingid GUID NOT NULL,parentrowid GUID NOT NULL,parentrowtype text DEFAULT '',cropid GUID NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',rowspacingvalue REAL DEFAULT 0,rowspacingunit text DEFAULT '',deleted INTEGER DEFAULT 0,CONSTRAINT rowspacings_pkey PRIMARY KEY (rowspacingid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
        public static void Update1(List<string> changesToMake)
        {
        }
        public static void ReDownloadDataFromBeginning(ClientDeviceUser clientDeviceUser)
        {
            ReDownloadData(clientDeviceUser, "0");
        }
        /// <summary>
        /// Saves a TableDataRequest for the rowspacing object type and the given queue sequence,
        /// with Errors false; ReDownloadDataFromBeginning passes "0". Nothing is downloaded by this
        /// method itself.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
        {
            TableDataRequest tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo)
            {
                ClientDeviceID = clientDeviceUser.ClientDeviceID,
                ObjectType = "rowspacing",
                QueueSeq = queueSeq,
                Errors = false
            };
            tdr.Save();
        }
    }

    /// <summary>
    /// Flat copy of a RowSpacing row for batched writes; it holds no DBInfo and raises no change
    /// events.
    /// </summary>
    public class RowSpacing_FastUpdate : IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "rowspacings";        
        public Guid RowSpacingID = Guid.Empty;
        public Guid ParentRowID = Guid.Empty;
        public string ParentRowType = "";        
        public Guid CropID = Guid.Empty;        
        public double RowSpacingValue;
        public string RowSpacingUnit = "";        
        public bool Deleted;

        /// <summary>
        /// Key of the row that this update writes.
        /// </summary>
        public Guid UniqueRowID
        {
            get { return RowSpacingID; }
        }

        /// <summary>
        /// Binds this object's values to the wrapper's shared Cmd1 and executes it. With
        /// ReuseCommand false, the command is rebuilt (disposing any old one) and its seven
        /// parameters are created. With true, Cmd1 must already have been built by an earlier call
        /// with false on the same wrapper, and only the values change. The wrapper must be a
        /// CommandWrapperSQLite or the cast throws, and exceptions are not caught here.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite CommandWrapperSQLite_Object = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd = CommandWrapperSQLite_Object.Cmd1;
            if (!ReuseCommand)
            {
                //Create the command in the first place or recreate it if it is null                       
                if (CommandWrapperSQLite_Object.Cmd1 == null) { CommandWrapperSQLite_Object.Cmd1 = CommandWrapperSQLite_Object.Connection.CreateCommand(); }
                else { CommandWrapperSQLite_Object.Cmd1.Dispose(); CommandWrapperSQLite_Object.Cmd1 = CommandWrapperSQLite_Object.Connection.CreateCommand(); }
                cmd = CommandWrapperSQLite_Object.Cmd1;
                cmd.Parameters.Clear();
                // INSERT OR REPLACE makes this an upsert on the primary key: a new ID adds a row,
                // and an existing one is replaced in full, including its deleted flag.
                string stm = "INSERT OR REPLACE INTO rowspacings (rowspacingid,parentrowid,parentrowtype,cropid,rowspacingvalue,rowspacingunit,deleted) " +
                "VALUES (@rowspacingid,@parentrowid,@parentrowtype,@cropid,@rowspacingvalue,@rowspacingunit,@deleted);";
                cmd.CommandText = stm;
                SQLiteParameter Param1 = cmd.CreateParameter();
                SQLiteParameter Param2 = cmd.CreateParameter();
                SQLiteParameter Param3 = cmd.CreateParameter();
                SQLiteParameter Param4 = cmd.CreateParameter();
                SQLiteParameter Param5 = cmd.CreateParameter();
                SQLiteParameter Param6 = cmd.CreateParameter();
                SQLiteParameter Param7 = cmd.CreateParameter();
                Param1.ParameterName = "@rowspacingid";
                Param2.ParameterName = "@parentrowid";
                Param3.ParameterName = "@parentrowtype";
                Param4.ParameterName = "@cropid";
                Param5.ParameterName = "@rowspacingvalue";
                Param6.ParameterName = "@rowspacingunit";
                Param7.ParameterName = "@deleted";
                cmd.Parameters.Add(Param1);
                cmd.Parameters.Add(Param2);
                cmd.Parameters.Add(Param3);
                cmd.Parameters.Add(Param4);
                cmd.Parameters.Add(Param5);
                cmd.Parameters.Add(Param6);
                cmd.Parameters.Add(Param7);
            }
            // Values are bound by position, so indexes 0 to 6 must follow the order in which the
            // parameters were added above.
            cmd.Parameters[0].Value = RowSpacingID;
            cmd.Parameters[1].Value = ParentRowID;
            cmd.Parameters[2].Value = ParentRowType;
            cmd.Parameters[3].Value = CropID;
            cmd.Parameters[4].Value = RowSpacingValue;
            cmd.Parameters[5].Value = RowSpacingUnit;            
            long deletedint = (Deleted == false ? 0 : 1);
            cmd.Parameters[6].Value = deletedint;
            cmd.ExecuteNonQuery();         
        }

        /// <summary>
        /// Orders only by table name using the logical string comparer, so all rowspacing updates
        /// compare equal to each other.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

}
