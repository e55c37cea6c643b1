/*
 * Stores equipment types (a name, a sort order, and deleted and obsolete flags) in a SQLite table.
 * EquipmentType loads one row by id and, on save, first looks the id up to choose between UPDATE
 * and INSERT. It raises a change event through DBInfo.CREventSource after each write, and Delete
 * only sets the deleted flag. EquipmentType_FastUpdate writes the same columns through a reusable
 * command for batch work. Each database method uses its own short-lived connection, logs
 * exceptions and returns false on failure.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Helper;
using NLog;
using Scrutor;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One equipment type row; ExistsInDatabase becomes true after a successful load, insert or
    /// update.
    /// </summary>
    public class EquipmentType : BaseRow, CropRecordsPCL.Models.IEquipmentType
    {
        override public Guid RowID() { return this.EquipmentTypeID; }

        public bool Obsolete { get; set; }

        public Guid EquipmentTypeID { get; set; } = Guid.Empty;

        public string EquipmentTypeName { get; set; } = "";
        /// <summary>
        /// Defaulting to the current UTC ticks makes types created later sort after earlier ones by
        /// this value.
        /// </summary>
        public long SortOrder { get; set; } = DateTime.UtcNow.Ticks;

        public EquipmentType(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }


        /// <summary>
        /// If the id is Guid.Empty or no row has it, Load's Clear leaves EquipmentTypeID as
        /// Guid.Empty, so a following Save generates a new id and inserts.
        /// </summary>
        public EquipmentType(DBInfo dbinfo, Guid EquipmentTypeID)
        {
            init();
            DBInfo = dbinfo;
            this.Load(EquipmentTypeID);
        }


        /// <summary>
        /// Both constructors call this first, to name the table and object on the base class.
        /// </summary>
        private void init()
        {
            this.TableName = "equipmenttypes";
            this.ObjectName = "equipmenttype";
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// For applying a received sync change: the false argument means NewRevision is not called.
        /// </summary>
        public bool Save(Revision rev) //strictly for sync object
        {
            return SaveObject(false);
        }

        /// <summary>
        /// An empty id gets a new Guid and takes the insert path. Otherwise the lookup result
        /// chooses UpdateSaved or InsertNew, each given AddRevision unchanged. Any exception makes
        /// the method return false.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool retval = false;

            try
            {
                if (this.EquipmentTypeID == Guid.Empty)
                {
                    this.EquipmentTypeID = Guid.NewGuid();
                }

                bool doesExist = false;
                String readSQL = "SELECT equipmenttypeid FROM equipmenttypes WHERE equipmenttypeid=@equipmenttypeid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(readSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmenttypeid", this.EquipmentTypeID);
                        using (System.Data.DataTable dataTable = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                da.Fill(dataTable);
                                // Only the presence of a row is checked.
                                if ((dataTable != null) && (dataTable.Rows.Count > 0))
                                {
                                    doesExist = true;
                                }
                            }
                        }
                    }
                    conn.Close();
                }

                if (doesExist)
                {
                    retval = this.UpdateSaved(AddRevision);
                }
                else
                {
                    retval = this.InsertNew(AddRevision);
                }


            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Returns true only when a row with the id exists; an empty id skips the query. On a miss,
        /// Clear resets the fields and the id but leaves Deleted unchanged. An exception is logged
        /// and returns false, possibly with some fields already copied.
        /// </summary>
        public bool Load(Guid EquipmentTypeIDToLoad)
        {
            bool retval = false;

            try
            {
                if (EquipmentTypeIDToLoad != Guid.Empty)
                {
                    string sql = "SELECT * FROM equipmenttypes WHERE equipmenttypeid=@equipmenttypeid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@equipmenttypeid", EquipmentTypeIDToLoad);

                            using (System.Data.DataTable dataTable = new DataTable())
                            {
                                using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(dataTable);
                                    if ((dataTable != null) && (dataTable.Rows.Count > 0))
                                    {
                                        DataRow dr = dataTable.Rows[0];
                                        this.EquipmentTypeID = EquipmentTypeIDToLoad;
                                        this.EquipmentTypeName = dr["equipmenttypename"].ToString();
                                        // Unboxing to long throws for NULL or non-integer storage,
                                        // and the catch below turns that into false.
                                        this.SortOrder = (long)dr["sortorder"];


                                        long aa = (long)dr["deleted"];
                                        // A nonzero integer means true; for example, obsolete=1
                                        // gives Obsolete true.
                                        this.Deleted = (aa != 0);

                                        long bb = (long)dr["obsolete"];
                                        Obsolete = (bb != 0);

                                        retval = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        conn.Close();

                    }
                }

                if (!retval)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }
            return retval;
        }

        /// <summary>
        /// Rewrites all stored columns of the existing row from this object's values, then sets
        /// ExistsInDatabase and raises an Update event. NewRevision runs first, and only when
        /// AddRevision is true.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool retval = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                // Name, sortorder, deleted and obsolete are written here.
                String updateSQL = @"UPDATE equipmenttypes SET equipmenttypename=@equipmenttypename,sortorder=@sortorder,deleted=@deleted,obsolete=@obsolete "
                           + @" WHERE equipmenttypeid=@equipmenttypeid;";



                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(updateSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmenttypename", this.EquipmentTypeName);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.Parameters.AddWithValue("@equipmenttypeid", this.EquipmentTypeID);

                        // Booleans are stored as 1 or 0, the form Load reads back.
                        var ddel = (this.Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", ddel);
                        var dtobs = (this.Obsolete ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", dtobs);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }


                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.EquipmentType_Changed(EquipmentTypeID, CREventTypeVerb.Update); }
                retval = true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }


        /// <summary>
        /// Called only from SaveObject after the lookup found no row with this id. It raises a
        /// Create event on success.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool retval = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                String insertSQL = @"INSERT INTO equipmenttypes (equipmenttypeid,equipmenttypename,deleted,obsolete,sortorder) "
                                + "VALUES (@equipmenttypeid,@equipmenttypename,@deleted,@obsolete,@sortorder);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(insertSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmenttypeid", this.EquipmentTypeID);

                        var ddel = (this.Deleted ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", ddel);
                        cmd.Parameters.AddWithValue("@equipmenttypename", this.EquipmentTypeName);
                        var dtobs = (this.Obsolete ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", dtobs);
                        cmd.Parameters.AddWithValue("@sortorder", this.SortOrder);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                ExistsInDatabase = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.EquipmentType_Changed(EquipmentTypeID, CREventTypeVerb.Create); }
                return true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Applies the same defaults a fresh object gets, with a new tick-based SortOrder. Deleted
        /// is not touched.
        /// </summary>
        private void Clear()
        {
            EquipmentTypeID = Guid.Empty;
            EquipmentTypeName = "";
            SortOrder = DateTime.UtcNow.Ticks;
            Obsolete = false;
        }

        public bool Delete()
        {
            return Delete(true);
        }


        /// <summary>
        /// Soft delete that leaves the row in place with deleted=1. When AddRevision is true, a
        /// deleted revision is recorded first through NewDeletedRevision. Afterwards this object is
        /// cleared and Deleted is set to true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool retval = false;

            try
            {

                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                String updateSQL = @"Update equipmenttypes set deleted=1 WHERE equipmenttypeid=@equipmenttypeid";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();

                    using (var cmd = new SQLiteCommand(updateSQL, conn))
                    {
                        cmd.Parameters.AddWithValue("@equipmenttypeid", this.EquipmentTypeID);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                // Captured before Clear empties the id, so the Destroy event names the deleted
                // row.
                Guid deletedID = this.EquipmentTypeID;
                Clear();
                Deleted = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.EquipmentType_Changed(deletedID, CREventTypeVerb.Destroy); }
                retval = true;

            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
                retval = false;
            }

            return retval;
        }

    }


    /// <summary>
    /// Batch-write counterpart of EquipmentType: values live in public fields, and FastInsert2
    /// writes them through the wrapper's Cmd1.
    /// </summary>
    public class EquipmentType_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {

        public bool Obsolete = false;
        public bool Deleted = false;
        public Guid UniqueRowID
        {
            get
            {
                return this.EquipmentTypeID;
            }
        }

        public string TableName
        {
            get
            {
                return this._TableName;
            }
            set
            {
                this._TableName = value;
            }
        }

        public Guid EquipmentTypeID = Guid.Empty;
        public string EquipmentTypeName = "";
        public long SortOrder = DateTime.UtcNow.Ticks;

        public EquipmentType_FastUpdate() { }

        /// <summary>
        /// When ReuseCommand is false, any previous Cmd1 is disposed and a new INSERT OR REPLACE
        /// command with five parameters is built. When it is true, the existing Cmd1 is used and
        /// values are set by position. These indexes differ from the manufacturer command (deleted
        /// is index 2 here, not 3), so a command may be reused only for rows of this type. A null
        /// Cmd1 with ReuseCommand true fails at the first parameter access.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException for any wrapper that is not a CommandWrapperSQLite.
            CommandWrapperSQLite comm = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = comm.Cmd1;

            if (!ReuseCommand)
            {
                if (comm.Cmd1 == null)
                {
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }
                else
                {
                    comm.Cmd1.Dispose();
                    comm.Cmd1 = comm.Connection.CreateCommand();
                }


                cmd = comm.Cmd1;

                cmd.Parameters.Clear();

                // A row conflicting on a uniqueness constraint is replaced instead of raising an
                // error.
                String insertSQL = @"INSERT OR REPLACE INTO equipmenttypes (equipmenttypeid,equipmenttypename,deleted,obsolete,sortorder) "
                     + "VALUES (@equipmenttypeid,@equipmenttypename,@deleted,@obsolete,@sortorder);";

                cmd.CommandText = insertSQL;

                var p0 = cmd.CreateParameter();
                var p1 = cmd.CreateParameter();
                var p2 = cmd.CreateParameter();
                var p3 = cmd.CreateParameter();
                var p4 = cmd.CreateParameter();

                p0.ParameterName = "@equipmenttypeid";
                p1.ParameterName = "@equipmenttypename";
                p2.ParameterName = "@deleted";
                p3.ParameterName = "@obsolete";
                p4.ParameterName = "@sortorder";

                // The order of these additions must match the indexes assigned below.
                cmd.Parameters.Add(p0);
                cmd.Parameters.Add(p1);
                cmd.Parameters.Add(p2);
                cmd.Parameters.Add(p3);
                cmd.Parameters.Add(p4);

            }


            cmd.Parameters[0].Value = this.EquipmentTypeID;
            cmd.Parameters[1].Value = this.EquipmentTypeName;
            var iiDeleted = (this.Deleted ? 1 : 0);
            cmd.Parameters[2].Value = iiDeleted;
            var iiObsolete = (this.Obsolete ? 1 : 0);
            cmd.Parameters[3].Value = iiObsolete;
            cmd.Parameters[4].Value = this.SortOrder;

            cmd.ExecuteNonQuery();

        }

        private string _TableName = "equipmenttypes";


        /// <summary>
        /// Compares table names only, through StringLogicalComparer.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    public class EquipmentType_EventArgs : CR_EventArgs
    {
        public Guid EquipmentTypeID = Guid.Empty;
    }
}
