/*
 * Maps one row of the airdrilltypes table to an object and back: load, insert or update, and soft
 * delete. A separate lightweight class writes rows in bulk during sync. The object's state is its
 * ID, drill type, obsolete flag and the inherited Deleted flag. Load fills this state, ClearObject
 * resets it and the write methods store it, with both flags kept in the table as 0 or 1 integers.
 * Each database step opens its own connection under a lock on typeof(DatabaseLocker). After a
 * write, CREventSource, when set, is told the ID and the kind of change.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class AirDrillType : BaseRow, IAirDrillType
    {
        #region Vars, and setters and getters

        private bool _Obsolete;
        /// <summary>
        /// Returns the ID field, which is Guid.Empty until Load finds a row or SaveObject assigns a
        /// new one.
        /// </summary>
        public override Guid RowID()
        {
            return _AirDrillTypeID;
        }
        Guid _AirDrillTypeID = Guid.Empty;
        public Guid AirDrillTypeID { set { _AirDrillTypeID = value; } get { return _AirDrillTypeID; } }

        string _DrillType = "";
        public string DrillType { set { _DrillType = value; } get { return _DrillType; } }

        public bool Obsolete
        {
            set { _Obsolete = value; }
            get { return _Obsolete; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an empty object bound to a database and reads nothing. A later Save inserts a
        /// row under a freshly generated ID.
        /// </summary>
        public AirDrillType(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        public AirDrillType(DBInfo dbinfo, Guid airdrilltypeID)
        {
            init();
            DBInfo = dbinfo;
            // When the ID is empty or no row matches, Load clears the object, so a failed lookup
            // leaves the ID at Guid.Empty.
            Load(airdrilltypeID);
        }

        /// <summary>
        /// Sets the inherited TableName and ObjectName; both constructors call this before anything
        /// else.
        /// </summary>
        private void init()
        {
            TableName = "airdrilltypes";
            ObjectName = "airdrilltype";
        }
        #endregion

        #region Loading

        /// <summary>
        /// Returns true only when a row with this ID exists. The query does not filter on deleted,
        /// so a soft-deleted row still loads, with Deleted set to true.
        /// </summary>
        bool Load(Guid airdrillTypeID)
        {
            bool ret = false;
            if (airdrillTypeID != Guid.Empty)
            {
                // This lock on DatabaseLocker serializes the read with every other step in this
                // class that takes the same lock.
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM airdrilltypes WHERE airdrilltypeid=@airdrilltypeid";
                    using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                        {
                            command.Parameters.AddWithValue("@airdrilltypeid", airdrillTypeID);
                            using (var adapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dTable = new DataTable();
                                adapter.Fill(dTable);
                                if (dTable != null && dTable.Rows.Count > 0)
                                {
                                    DataRow cRow = dTable.Rows[0];

                                    // Load from the database
                                    _AirDrillTypeID = airdrillTypeID;
                                    _DrillType = cRow["drilltype"].ToString();

                                    // The flags are stored as integers and read back as Int64, and
                                    // any nonzero value becomes true. A column that is not an
                                    // integer throws on this cast.
                                    var obsolete = (Int64)cRow["obsolete"];
                                    _Obsolete = (obsolete == 0) ? false : true;

                                    var _deleted = (Int64)cRow["deleted"];
                                    Deleted = (_deleted == 0) ? false : true;

                                    ret = true;

                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            //If we didn't find it, null everything out so we aren't pointed at some random AirDrillType
            if (!ret)
                ClearObject();

            return ret;
        }

        /// <summary>
        /// Resets every field to its default, including ExistsInDatabase and Deleted, so the object
        /// no longer points at any row.
        /// </summary>
        private void ClearObject()
        {
            _AirDrillTypeID = Guid.Empty;
            _DrillType = "";
            _Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }
        #endregion
        #region Saving

        /// <summary>
        /// Use this for local edits: a new revision is recorded before the row is written.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// The sync factories call this for incoming changes. The rev argument is not read here;
        /// passing false keeps SaveObject from recording another revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Checks whether the ID already exists and then updates or inserts, so one call both
        /// creates and edits. The existence query does not filter on deleted, so saving a
        /// soft-deleted row updates it instead of inserting a copy. Example: a new object holding
        /// Guid.Empty gets a fresh Guid, finds no row and goes to InsertNew.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            //If our AirDrillTypeID is empty, generate a new one!
            if (_AirDrillTypeID == Guid.Empty)
                _AirDrillTypeID = Guid.NewGuid();

            //Now check to see if we already exist in the datatable
            bool rowIDExists = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select airdrilltypeid From airdrilltypes WHERE airdrilltypeid = @airdrilltypeid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrilltypeid", _AirDrillTypeID);
                        using (var adapter = new SQLiteWrapper.SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dTable = new DataTable();
                            adapter.Fill(dTable);
                            if (dTable != null && dTable.Rows.Count > 0) rowIDExists = true;
                        }
                    }
                    conn.Close();
                }
            }

            //If we already exist, we update! Otherwise, we insert new
            if (rowIDExists)
                UpdateSaved(AddRevision);
            else
                InsertNew(AddRevision);

        }

        /// <summary>
        /// Writes drill type, obsolete and deleted for the current ID. Because deleted is written
        /// too, saving with Deleted set to true soft-deletes the row; this is how a deleted sync
        /// revision takes effect.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                // The revision is recorded before the row is written.
                NewRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string sql = "UPDATE airdrilltypes SET drilltype=@drilltype,obsolete=@obsolete,deleted=@deleted " +
                        " WHERE airdrilltypeid=@airdrilltypeid;";

                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        command.Parameters.AddWithValue("@drilltype", _DrillType);
                        command.Parameters.AddWithValue("@airdrilltypeid", _AirDrillTypeID); //WHERE clause
                        // Booleans are written as 1 or 0 to match the integer columns that Load
                        // reads back.
                        Int64 _obsolete = (_Obsolete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", _obsolete);
                        Int64 _deleted = (Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", _deleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true; //If we updated the row, we must already exist. So we know ExistsInDatabase is true!
                // The event is raised inside the lock, after the write, with the Update verb.
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.AirDrillType_Changed(_AirDrillTypeID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Inserts all four columns for the current ID, records a revision first when asked, and
        /// afterwards raises the Create event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            
            lock (typeof(DatabaseLocker))
            {
                //These rows are in the record: 
                //_AirDrillTypeID, _DrillType, _Obsolete, Deleted

                string sql = "INSERT INTO airdrilltypes " +
                                        "(airdrilltypeid,obsolete,drilltype,deleted) " +
                                        "VALUES (@airdrilltypeid,@obsolete,@drilltype,@deleted);";

                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        command.Parameters.AddWithValue("@drilltype", _DrillType);
                        command.Parameters.AddWithValue("@airdrilltypeid", _AirDrillTypeID);
                        Int64 _obsolete = (_Obsolete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", _obsolete);
                        Int64 _deleted = (Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", _deleted);
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true; //If we inserted the row, we must already exist. So we know ExistsInDatabase is true!
                if (DBInfo.CREventSource != null) DBInfo.CREventSource.AirDrillType_Changed(_AirDrillTypeID, CREventTypeVerb.Create);
            }
        }
        #endregion
        #region Deleting
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Performs a soft delete: sets deleted = 1 on the row, clears this object and raises
        /// Destroy. When AddRevision is true, a deleted revision is recorded first.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            //Save our _AirDrillTypeID because we're going to clear it out and still want to send it in in the event
            Guid _AirDrillTypeIDToSend = _AirDrillTypeID;

            lock (typeof(DatabaseLocker))
            {
                string sql = "Update airdrilltypes set deleted = 1 WHERE airdrilltypeid=@airdrilltypeid";
                using (var conn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@airdrilltypeid", _AirDrillTypeID); //WHERE clause
                        command.ExecuteNonQuery();
                        // ClearObject empties the ID and resets Deleted, which is why the ID was
                        // copied above and Deleted is set again below. After this call, a Save on
                        // the same object gets a fresh Guid and inserts a new row.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // Restores the flag that ClearObject reset, so the object reports itself as deleted.
            Deleted = true;
            if (DBInfo.CREventSource != null) DBInfo.CREventSource.AirDrillType_Changed(_AirDrillTypeIDToSend, CREventTypeVerb.Destroy);
        }
        #endregion    
    }
    #region Fast Update
    /// <summary>
    /// Holds plain column values so sync can write airdrilltypes rows in bulk through a shared
    /// command. It does no loading, records no revision and raises no event.
    /// </summary>
    public class AirDrillType_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid AirDrillTypeID = Guid.Empty;
        public string DrillType = "";
        public bool Obsolete;
        public bool Deleted;


        public Guid UniqueRowID { get { return AirDrillTypeID; } }

        /// <summary>
        /// Table name read by CompareTo, and by the sync factories when they build the matching
        /// fast revision.
        /// </summary>
        string _TableName = "airdrilltypes";
        public string TableName{ get { return _TableName; } set { _TableName = value; } }


        /// <summary>
        /// Writes this row with INSERT OR REPLACE, so a row that conflicts on a unique key is
        /// replaced. With ReuseCommand false, Cmd1 is rebuilt with the SQL and four parameters.
        /// With ReuseCommand true, the existing Cmd1 is used as is, so a batch must start with a
        /// false call on the same wrapper. The cast throws for any wrapper other than
        /// CommandWrapperSQLite.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {

            //We use ReuseCommand when we're bulk loading. So we just update the Parameter values.
            //But we also may not bulk load when we're downloading/updating on the server,
            //so we've got to handle both cases.
            var _commandWrapper = (CommandWrapperSQLite)commandWrapper;
            var command = _commandWrapper.Cmd1;
            if (ReuseCommand == false)
            {
                if (_commandWrapper.Cmd1 == null)
                {
                    _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();
                }
                else
                {
                    // Any existing command is disposed before a new one takes its place.
                    _commandWrapper.Cmd1.Dispose();
                    _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();
                }


                command = _commandWrapper.Cmd1;
                command.Parameters.Clear();
                string sql = "INSERT OR REPLACE INTO airdrilltypes " +
                                    "(airdrilltypeid,obsolete,drilltype,deleted) " +
                                    "VALUES (@airdrilltypeid,@obsolete,@drilltype,@deleted);";

                command.CommandText = sql;
                System.Data.SQLite.SQLiteParameter param0 = command.CreateParameter(); param0.ParameterName = "@airdrilltypeid";
                System.Data.SQLite.SQLiteParameter param1 = command.CreateParameter(); param1.ParameterName = "@obsolete";
                System.Data.SQLite.SQLiteParameter param2 = command.CreateParameter(); param2.ParameterName = "@drilltype";
                System.Data.SQLite.SQLiteParameter param3 = command.CreateParameter(); param3.ParameterName = "@deleted";
                command.Parameters.Add(param0);
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);
                command.Parameters.Add(param3);

            }

            // Parameters are set by index, so this order must match the order in which they were
            // added above.
            command.Parameters[0].Value = AirDrillTypeID;
            Int64 _obsolete = (Obsolete == true) ? 1 : 0;
            command.Parameters[1].Value = _obsolete;
            command.Parameters[2].Value = DrillType;
            Int64 _deleted = (Deleted == true) ? 1 : 0;
            command.Parameters[3].Value = _deleted;
            command.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares only the table names, in logical string order, so two rows of the same table
        /// compare as equal.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }


    }
    #endregion
}
