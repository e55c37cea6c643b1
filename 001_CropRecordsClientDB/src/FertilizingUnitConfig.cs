/*
 * Maps one row of the fertilizingunitconfigs SQLite table, a fertilizing unit's two-tank setup, to
 * an object that loads, saves and soft-deletes itself. It also holds a bare field bag for batched
 * upserts and an event-args type. The loading constructor calls Load, which fills the private
 * fields straight from the row, or resets them all through ClearObject when the ID is empty or not
 * found. SaveObject assigns a GUID if needed, probes for the row, then routes to UpdateSaved or
 * InsertNew. Those two and Delete each take the shared DatabaseLocker type lock, open their own
 * connection and raise FertilizingUnitConfig_Changed when an event source is set.
 * FertilizingUnitConfig_FastUpdate instead writes through a caller-owned command with INSERT OR
 * REPLACE.
 */
using System;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data.SQLite;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    /// <summary>
    /// State lives in private backing fields that Load, ClearObject and the SQL parameter lists use
    /// directly, bypassing the property setters. A new column must be added to the field list,
    /// Load, ClearObject, both SQL statements with their parameters, and FastInsert2.
    /// </summary>
    public class FertilizingUnitConfig : BaseRow, IFertilizingUnitConfig
    {
        //Overrides BaseRow
        public override Guid RowID()
        {
            // The row is identified by the config ID, so RowID is Guid.Empty until a load succeeds
            // or SaveObject assigns a GUID.
            return _FertilizingUnitConfigID;
        }

        private Guid _FertilizingUnitConfigID = Guid.Empty;
        public Guid FertilizingUnitConfigID
        {
            get
            {
                return _FertilizingUnitConfigID;
            }
            set
            {
                // Setters only store a changed value; they raise no notification and mark nothing
                // dirty, so a save writes every column whether or not it changed.
                if (_FertilizingUnitConfigID != value)
                {
                    _FertilizingUnitConfigID = value;
                }
            }
        }
        private Guid _FertilizingUnitID = Guid.Empty;
        public Guid FertilizingUnitID
        {
            get
            {
                return _FertilizingUnitID;
            }
            set
            {
                if (_FertilizingUnitID != value)
                {
                    _FertilizingUnitID = value;
                }
            }
        }
        private Guid _Tank1FertilizerID = Guid.Empty;
        public Guid Tank1FertilizerID
        {
            get
            {
                return _Tank1FertilizerID;
            }
            set
            {
                if (_Tank1FertilizerID != value)
                {
                    _Tank1FertilizerID = value;
                }
            }
        }
        private Guid _Tank1BlendID = Guid.Empty;
        public Guid Tank1BlendID
        {
            get
            {
                return _Tank1BlendID;
            }
            set
            {
                if (_Tank1BlendID != value)
                {
                    _Tank1BlendID = value;
                }
            }
        }
        private string _Tank1Product = "";
        public string Tank1Product
        {
            get
            {
                return _Tank1Product;
            }
            set
            {
                if (_Tank1Product != value)
                {
                    _Tank1Product = value;
                }
            }
        }
        /// <summary>
        /// Percentages default to 100.0 here, in ClearObject and in the fast-update class, so a
        /// blank object and a cleared one carry the same value.
        /// </summary>
        private double _Tank1ProductPct = 100.0;
        public double Tank1ProductPct
        {
            get
            {
                return _Tank1ProductPct;
            }
            set
            {
                if (_Tank1ProductPct != value)
                {
                    _Tank1ProductPct = value;
                }
            }
        }
        /// <summary>
        /// Min and max are kept as free text rather than numbers; Load reads them with ToString, so
        /// a NULL column comes back as an empty string.
        /// </summary>
        private string _Tank1Min = "";
        public string Tank1Min
        {
            get
            {
                return _Tank1Min;
            }
            set
            {
                if (_Tank1Min != value)
                {
                    _Tank1Min = value;
                }
            }
        }
        private string _Tank1Max = "";
        public string Tank1Max
        {
            get
            {
                return _Tank1Max;
            }
            set
            {
                if (_Tank1Max != value)
                {
                    _Tank1Max = value;
                }
            }
        }
        private Guid _Tank2FertilizerID = Guid.Empty;
        public Guid Tank2FertilizerID
        {
            get
            {
                return _Tank2FertilizerID;
            }
            set
            {
                if (_Tank2FertilizerID != value)
                {
                    _Tank2FertilizerID = value;
                }
            }
        }
        private Guid _Tank2BlendID = Guid.Empty;
        public Guid Tank2BlendID
        {
            get
            {
                return _Tank2BlendID;
            }
            set
            {
                if (_Tank2BlendID != value)
                {
                    _Tank2BlendID = value;
                }
            }
        }
        private string _Tank2Product = "";
        public string Tank2Product
        {
            get
            {
                return _Tank2Product;
            }
            set
            {
                if (_Tank2Product != value)
                {
                    _Tank2Product = value;
                }
            }
        }
        private double _Tank2ProductPct = 100.0;
        public double Tank2ProductPct
        {
            get
            {
                return _Tank2ProductPct;
            }
            set
            {
                if (_Tank2ProductPct != value)
                {
                    _Tank2ProductPct = value;
                }
            }
        }
        private string _Tank2Min = "";
        public string Tank2Min
        {
            get
            {
                return _Tank2Min;
            }
            set
            {
                if (_Tank2Min != value)
                {
                    _Tank2Min = value;
                }
            }
        }
        private string _Tank2Max = "";
        public string Tank2Max
        {
            get
            {
                return _Tank2Max;
            }
            set
            {
                if (_Tank2Max != value)
                {
                    _Tank2Max = value;
                }
            }
        }
        private string _Description = "";
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                }
            }
        }

        /// <summary>
        /// NEW FertilizingUnitConfig Constructor
        /// </summary>
        public FertilizingUnitConfig(DBInfo dbinfo)
        {
            // The ID is left empty, so the first Save generates a GUID and takes the insert path.
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Load existing FertilizingUnitConfig from Database
        /// </summary>
        public FertilizingUnitConfig(DBInfo dbinfo, Guid fertilizingunitconfigID)
        {
            init();
            // DBInfo must be assigned before Load runs, because Load opens its connection from
            // DBInfo.ConnectionString.
            DBInfo = dbinfo;
            //Load Row From Database, loading row itemizes values into object properties
            Load(fertilizingunitconfigID);
        }

        //common initializer for the two constructors
        private void init()
        {
            // The SQL strings in this class spell the table name out separately, so renaming the
            // table means changing both these names and every query.
            TableName = "fertilizingunitconfigs";
            ObjectName = "fertilizingunitconfig";
        }

        /// <summary>
        /// Reloads From Database
        /// </summary>
        public bool Reload()
        {
            // Re-reads by the current ID; if the row is gone or the ID is empty, every field is
            // reset to defaults and false is returned.
            return Load(_FertilizingUnitConfigID);
        }

        /// <summary>
        /// Load object from Database
        /// </summary>
        private bool Load(Guid fertilizingunitconfigID)
        {
            // Result is true only when a row with this ID was found; an empty ID skips the query
            // entirely and falls through to ClearObject.
            bool rowExists = false;

            if (fertilizingunitconfigID != Guid.Empty)
            {
                //Lock for compatibility with AllCropLibrary_V3
                lock (typeof(DatabaseLocker))
                {
                    var sql = "SELECT * FROM fertilizingunitconfigs WHERE fertilizingunitconfigid=@fertilizingunitconfigid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@fertilizingunitconfigid", fertilizingunitconfigID);

                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dtl = new DataTable();
                                adapter.Fill(dtl);
                                // Only the first matching row is read.
                                if ((dtl != null) && (dtl.Rows.Count > 0))
                                {
                                    DataRow item = dtl.Rows[0];

                                    _FertilizingUnitConfigID = fertilizingunitconfigID;
                                    // The casts need non-NULL values of the exact stored types: a
                                    // NULL or differently typed ID, percentage or deleted value
                                    // throws InvalidCastException out of Load, while the text
                                    // columns accept NULL through ToString.
                                    _FertilizingUnitID = (Guid)item["fertilizingunitid"];
                                    _Tank1FertilizerID = (Guid)item["tank1fertilizerid"];
                                    _Tank1BlendID = (Guid)item["tank1blendid"];
                                    _Tank1Product = item["tank1product"].ToString();
                                    _Tank1ProductPct = (double)item["tank1productpct"];
                                    _Tank1Min = item["tank1min"].ToString();
                                    _Tank1Max = item["tank1max"].ToString();
                                    _Tank2FertilizerID = (Guid)item["tank2fertilizerid"];
                                    _Tank2BlendID = (Guid)item["tank2blendid"];
                                    _Tank2Product = item["tank2product"].ToString();
                                    _Tank2Min = item["tank2min"].ToString();
                                    _Tank2Max = item["tank2max"].ToString();
                                    _Tank2ProductPct = (double)item["tank2productpct"];
                                    _Description = item["description"].ToString();
                                    // deleted is read as a long and any nonzero value counts as
                                    // deleted; for example 1 gives Deleted true and 0 gives false.
                                    long deleted = (long)item["deleted"];
                                    Deleted = (deleted != 0);

                                    rowExists = true;
                                    // ExistsInDatabase is set true only on this path; a miss
                                    // resets it to false through ClearObject.
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            if (!rowExists)
            {
                // A miss wipes every field, including the ID, so the object becomes a blank record
                // and a later Save would insert it under a fresh GUID.
                ClearObject();
            }
            return rowExists;
        }

        /// <summary>
        /// Restores the constructor defaults: empty GUIDs and strings, 100 for both percentages,
        /// not in the database and not deleted.
        /// </summary>
        private void ClearObject()
        {
            _FertilizingUnitConfigID = Guid.Empty;
            _FertilizingUnitID = Guid.Empty;
            _Tank1FertilizerID = Guid.Empty;
            _Tank1BlendID = Guid.Empty;
            _Tank1Product = "";
            _Tank1ProductPct = 100;
            _Tank1Min = "";
            _Tank1Max = "";
            _Tank2FertilizerID = Guid.Empty;
            _Tank2BlendID = Guid.Empty;
            _Tank2Min = "";
            _Tank2Max = "";
            _Tank2Product = "";
            _Tank2ProductPct = 100;
            _Description = "";
            ExistsInDatabase = false;
            Deleted = false;
        }
        /// <summary>
        /// Saves and adds a new revision first.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        public void Save(Revision rev)
        {
            // Passes false, so this overload writes the row without adding a new revision.
            SaveObject(false);
        }

        /// <summary>
        /// Acts as an upsert by probe: a SELECT on the ID decides between UPDATE and INSERT. The
        /// probe runs under its own lock and connection, which are released before the write takes
        /// the lock again.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (_FertilizingUnitConfigID == Guid.Empty)
            {
                // A new object gets its GUID here, so the ID is fixed before the probe, the insert
                // and the change event.
                _FertilizingUnitConfigID = Guid.NewGuid();
            }
            bool exists = false;


            //Lock for compatibility with AllCropLibrary_V3
            lock (typeof(DatabaseLocker))
            {
                var sql = "Select fertilizingunitconfigid From fertilizingunitconfigs WHERE fertilizingunitconfigid = @fertilizingunitconfigid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunitconfigid", _FertilizingUnitConfigID);
                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dtl = new DataTable();
                            adapter.Fill(dtl);
                            if ((dtl != null) && (dtl.Rows.Count > 0))
                            {
                                exists = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }
            // Example: after the loading constructor found the row, the probe finds it and
            // UpdateSaved runs; on a new object the fresh GUID is not in the table, so InsertNew
            // runs.
            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Updates Existing Record, adding new revision if requested
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // The revision is created before the row is written and outside the database lock.
                NewRevision();
            }


            //Lock for compatibility with AllCropLibrary_V3
            lock (typeof(DatabaseLocker))
            {
                // Every column is rewritten, deleted included, so saving an object whose Deleted
                // is true keeps the row soft-deleted, and saving one with Deleted false clears the
                // flag.
                var sql = "UPDATE fertilizingunitconfigs " +
                    "SET " +
                    "fertilizingunitid=@fertilizingunitid," +
                    "tank1fertilizerid=@tank1fertilizerid," +
                    "tank1blendid=@tank1blendid," +
                    "tank1product=@tank1product," +
                    "tank1productpct=@tank1productpct," +
                    "tank1min=@tank1min," +
                    "tank1max=@tank1max," +
                    "tank2fertilizerid=@tank2fertilizerid," +
                    "tank2blendid=@tank2blendid," +
                    "tank2product=@tank2product," +
                    "tank2productpct=@tank2productpct," +
                    "tank2min=@tank2min," +
                    "tank2max=@tank2max," +
                    "description=@description," +
                    "deleted=@deleted " +
                    " WHERE fertilizingunitconfigid=@fertilizingunitconfigid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunitid", _FertilizingUnitID);
                        cmd.Parameters.AddWithValue("@tank1fertilizerid", _Tank1FertilizerID);
                        cmd.Parameters.AddWithValue("@tank1blendid", _Tank1BlendID);
                        cmd.Parameters.AddWithValue("@tank1product", _Tank1Product);
                        cmd.Parameters.AddWithValue("@tank1productpct", _Tank1ProductPct);
                        cmd.Parameters.AddWithValue("@tank1min", _Tank1Min);
                        cmd.Parameters.AddWithValue("@tank1max", _Tank1Max);
                        cmd.Parameters.AddWithValue("@tank2fertilizerid", _Tank2FertilizerID);
                        cmd.Parameters.AddWithValue("@tank2blendid", _Tank2BlendID);
                        cmd.Parameters.AddWithValue("@tank2product", _Tank2Product);
                        cmd.Parameters.AddWithValue("@tank2productpct", _Tank2ProductPct);
                        cmd.Parameters.AddWithValue("@tank2min", _Tank2Min);
                        cmd.Parameters.AddWithValue("@tank2max", _Tank2Max);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fertilizingunitconfigid", _FertilizingUnitConfigID);
                        // Deleted is stored as 1 or 0, matching the long that Load reads back.
                        long val = (Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", val);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;



                // The event fires only when DBInfo has an event source, and it fires inside the
                // lock, so handlers run while DatabaseLocker is held.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilizingUnitConfig_Changed(_FertilizingUnitConfigID, _FertilizingUnitID, CREventTypeVerb.Update);
                }
            }
        }
        /// <summary>
        /// Inserts New Record, adding new revision if requested.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                // As in UpdateSaved, the revision is recorded before the row exists.
                NewRevision();
            }


            //Lock for compatibility with AllCropLibrary_V3
            lock (typeof(DatabaseLocker))
            {
                // The column list and the VALUES list must stay in the same order; parameters are
                // bound by name, so the order of the AddWithValue calls below does not matter.
                var sql = "INSERT INTO fertilizingunitconfigs " +
                    "(fertilizingunitconfigid," +
                    "fertilizingunitid," +
                    "tank1fertilizerid," +
                    "tank1blendid," +
                    "tank1product," +
                    "tank1productpct," +
                    "tank1min," +
                    "tank1max," +
                    "tank2fertilizerid," +
                    "tank2blendid," +
                    "tank2product," +
                    "tank2productpct," +
                    "tank2min," +
                    "tank2max," +
                    "description," +
                    "deleted) " +
                    "VALUES " +
                    "(@fertilizingunitconfigid," +
                    "@fertilizingunitid," +
                    "@tank1fertilizerid," +
                    "@tank1blendid," +
                    "@tank1product," +
                    "@tank1productpct," +
                    "@tank1min," +
                    "@tank1max," +
                    "@tank2fertilizerid," +
                    "@tank2blendid," +
                    "@tank2product," +
                    "@tank2productpct," +
                    "@tank2min," +
                    "@tank2max," +
                    "@description," +
                    "@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunitid", _FertilizingUnitID);
                        cmd.Parameters.AddWithValue("@tank1fertilizerid", _Tank1FertilizerID);
                        cmd.Parameters.AddWithValue("@tank1blendid", _Tank1BlendID);
                        cmd.Parameters.AddWithValue("@tank1product", _Tank1Product);
                        cmd.Parameters.AddWithValue("@tank1productpct", _Tank1ProductPct);
                        cmd.Parameters.AddWithValue("@tank1min", _Tank1Min);
                        cmd.Parameters.AddWithValue("@tank1max", _Tank1Max);
                        cmd.Parameters.AddWithValue("@tank2fertilizerid", _Tank2FertilizerID);
                        cmd.Parameters.AddWithValue("@tank2blendid", _Tank2BlendID);
                        cmd.Parameters.AddWithValue("@tank2product", _Tank2Product);
                        cmd.Parameters.AddWithValue("@tank2productpct", _Tank2ProductPct);
                        cmd.Parameters.AddWithValue("@tank2min", _Tank2Min);
                        cmd.Parameters.AddWithValue("@tank2max", _Tank2Max);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fertilizingunitconfigid", _FertilizingUnitConfigID);
                        long val = (Deleted) ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", val);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;



                if (DBInfo.CREventSource != null)
                {
                    // Same as the update path, but with the Create verb.
                    DBInfo.CREventSource.FertilizingUnitConfig_Changed(_FertilizingUnitConfigID, _FertilizingUnitID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table and only its deleted flag is set to 1, adding a
        /// deleted revision first.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            // The IDs are copied first because ClearObject below empties them, and the Destroy
            // event still needs both.
            Guid tmpFertilizingUnitConfigID = _FertilizingUnitConfigID;
            Guid tmpFertilizingUnitID = _FertilizingUnitID;

            //Lock for compatibility with AllCropLibrary_V3
            lock (typeof(DatabaseLocker))
            {
                var sql = "Update fertilizingunitconfigs set deleted = 1 WHERE fertilizingunitconfigid=@fertilizingunitconfigid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunitconfigid", _FertilizingUnitConfigID);


                        cmd.ExecuteNonQuery();
                        // Clearing here resets every field, so afterwards the object looks like a
                        // blank one apart from Deleted.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // Deleted is set after ClearObject, which had reset it to false. The ID is now empty,
            // so a later Save would generate a new GUID and insert a new row carrying deleted = 1.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilizingUnitConfig_Changed(tmpFertilizingUnitConfigID, tmpFertilizingUnitID, CREventTypeVerb.Destroy);
            }
        }
    }

    /// <summary>
    /// Plain public fields with the same defaults as FertilizingUnitConfig, written in one
    /// statement through a command the caller keeps in a CommandWrapperSQLite. It takes no lock and
    /// raises no event of its own.
    /// </summary>
    public class FertilizingUnitConfig_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        #region Members

        // Used by processing engine to determine order of update queries for execution
        public Guid UniqueRowID
        {
            get
            {
                return FertilizingUnitConfigID;
            }
        }
        /// <summary>
        /// TableName can be reassigned, and CompareTo sorts on it.
        /// </summary>
        private string _TableName = "fertilizingunitconfigs";
        public string TableName { get { return _TableName; } set { _TableName = value; } }

        public Guid FertilizingUnitConfigID = Guid.Empty;
        public Guid FertilizingUnitID = Guid.Empty;
        public Guid Tank1FertilizerID = Guid.Empty;
        public Guid Tank1BlendID = Guid.Empty;
        public string Tank1Product = "";
        public double Tank1ProductPct = 100.0;
        public string Tank1Min = "";
        public string Tank1Max = "";
        public Guid Tank2FertilizerID = Guid.Empty;
        public Guid Tank2BlendID = Guid.Empty;
        public string Tank2Product = "";
        public double Tank2ProductPct = 100.0;
        public string Tank2Min = "";
        public string Tank2Max = "";
        public string Description = "";
        public bool Deleted = false;
        #endregion
        //Fast inserts
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The wrapper must be a CommandWrapperSQLite, or this cast throws
            // InvalidCastException.
            var cwSQLite = (CommandWrapperSQLite)commandWrapper;
            var cmd = cwSQLite.Cmd1;

            // When ReuseCommand is true, Cmd1 must already hold this statement and its sixteen
            // parameters from an earlier call, because only the values are rebound below.
            if (!ReuseCommand)
            {
                // Create new command
                if (cwSQLite.Cmd1 == null)
                {
                    cwSQLite.Cmd1 = cwSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The previous command on the shared wrapper is disposed before a new one
                    // replaces it.
                    cwSQLite.Cmd1.Dispose();
                    cwSQLite.Cmd1 = cwSQLite.Connection.CreateCommand();
                }
                cmd = cwSQLite.Cmd1;

                // This is only called when we need a new command
                // This resets all the parameters to be added
                cmd.Parameters.Clear();

                // INSERT OR REPLACE writes the row in one step: on a primary-key or unique
                // conflict SQLite removes the old row and inserts this one, so no probe like
                // SaveObject's is needed.
                var sql = "INSERT OR REPLACE INTO fertilizingunitconfigs " +
                    "(fertilizingunitconfigid,fertilizingunitid,tank1fertilizerid,tank1blendid,tank1product,tank1productpct,tank1min,tank1max,tank2fertilizerid,tank2blendid,tank2product,tank2productpct,tank2min,tank2max,description,deleted) " +
                    "VALUES " +
                    "(@fertilizingunitconfigid,@fertilizingunitid,@tank1fertilizerid,@tank1blendid,@tank1product,@tank1productpct,@tank1min,@tank1max,@tank2fertilizerid,@tank2blendid,@tank2product,@tank2productpct,@tank2min,@tank2max,@description,@deleted);";
                cmd.CommandText = sql;

                var par1 = cmd.CreateParameter();
                var par2 = cmd.CreateParameter();
                var par3 = cmd.CreateParameter();
                var par4 = cmd.CreateParameter();
                var par5 = cmd.CreateParameter();
                var par6 = cmd.CreateParameter();
                var par7 = cmd.CreateParameter();
                var par8 = cmd.CreateParameter();
                var par9 = cmd.CreateParameter();
                var par10 = cmd.CreateParameter();
                var par11 = cmd.CreateParameter();
                var par12 = cmd.CreateParameter();
                var par13 = cmd.CreateParameter();
                var par14 = cmd.CreateParameter();
                var par15 = cmd.CreateParameter();
                var par16 = cmd.CreateParameter();

                // The names match the SQL placeholders. Values are set later by index, so the Add
                // order below fixes which index maps to which column.
                par1.ParameterName = "@fertilizingunitconfigid";
                par2.ParameterName = "@fertilizingunitid";
                par3.ParameterName = "@tank1fertilizerid";
                par4.ParameterName = "@tank1blendid";
                par5.ParameterName = "@tank1product";
                par6.ParameterName = "@tank1productpct";
                par7.ParameterName = "@tank1min";
                par8.ParameterName = "@tank1max";
                par9.ParameterName = "@tank2fertilizerid";
                par10.ParameterName = "@tank2blendid";
                par11.ParameterName = "@tank2product";
                par12.ParameterName = "@tank2productpct";
                par13.ParameterName = "@tank2min";
                par14.ParameterName = "@tank2max";
                par15.ParameterName = "@description";
                par16.ParameterName = "@deleted";

                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
                cmd.Parameters.Add(par4);
                cmd.Parameters.Add(par5);
                cmd.Parameters.Add(par6);
                cmd.Parameters.Add(par7);
                cmd.Parameters.Add(par8);
                cmd.Parameters.Add(par9);
                cmd.Parameters.Add(par10);
                cmd.Parameters.Add(par11);
                cmd.Parameters.Add(par12);
                cmd.Parameters.Add(par13);
                cmd.Parameters.Add(par14);
                cmd.Parameters.Add(par15);
                cmd.Parameters.Add(par16);
            }
            // Indexes 0 to 15 follow the Add order above; for example, index 5 is @tank1productpct
            // and index 15 is @deleted.
            cmd.Parameters[0].Value = FertilizingUnitConfigID;
            cmd.Parameters[1].Value = FertilizingUnitID;
            cmd.Parameters[2].Value = Tank1FertilizerID;
            cmd.Parameters[3].Value = Tank1BlendID;
            cmd.Parameters[4].Value = Tank1Product;
            cmd.Parameters[5].Value = Tank1ProductPct;
            cmd.Parameters[6].Value = Tank1Min;
            cmd.Parameters[7].Value = Tank1Max;
            cmd.Parameters[8].Value = Tank2FertilizerID;
            cmd.Parameters[9].Value = Tank2BlendID;
            cmd.Parameters[10].Value = Tank2Product;
            cmd.Parameters[11].Value = Tank2ProductPct;
            cmd.Parameters[12].Value = Tank2Min;
            cmd.Parameters[13].Value = Tank2Max;
            cmd.Parameters[14].Value = Description;
            // Uses the same 1/0 encoding as UpdateSaved and InsertNew.
            long val = (Deleted) ? 1 : 0;
            cmd.Parameters[15].Value = val;
            // Runs on the wrapper's connection as it stands; this method neither opens nor closes
            // it.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders by TableName alone using a logical string comparer. Rows of different tables sort
        /// apart, and rows of the same table compare equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Carries the same three values that the save and delete paths pass to
    /// FertilizingUnitConfig_Changed; the defaults are Unknown and empty GUIDs.
    /// </summary>
    public class FertilizingUnitConfig_EventArgs : EventArgs
    {
        public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
        public Guid FertilizingUnitConfigID = Guid.Empty;
        public Guid FertilizingUnitID = Guid.Empty;
    }
}
