/*
 * Maps one row of the aircartmachinecontrollers SQLite table onto an object and writes it back.
 * The constructor that takes an ID loads the row through Load, and the property setters change
 * only in-memory fields. SaveObject queries for the ID to choose UPDATE or INSERT, writes every
 * column, then raises a change event on DBInfo.CREventSource when one is set. Delete marks the row
 * obsolete and empties the object. Each database step holds a lock on typeof(DatabaseLocker) and
 * opens its own connection from DBInfo.ConnectionString, so DBInfo must be set before any load or
 * save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Relies on inherited members that this class does not declare: DBInfo, Deleted,
    /// ExistsInDatabase, TimingLogger, NewRevision and NewDeletedRevision.
    /// </summary>
    public class AirCartMachineController : BaseRow, IAirCartMachineController
    {
        /// <summary>
        /// Primary key. Guid.Empty means no ID has been assigned yet, and SaveObject replaces it
        /// with a new Guid.
        /// </summary>
        Guid _AirCartMachineControllerID = Guid.Empty;
        public Guid AirCartMachineControllerID { get { return _AirCartMachineControllerID; } set { _AirCartMachineControllerID = value; } }
        Guid _AirCartID = Guid.Empty;
        public Guid AirCartID { get { return _AirCartID; } set { _AirCartID = value; } }
        string _Description = "";
        public string Description { get { return _Description; } set { _Description = value; } }
        long _SortOrder;
        public long SortOrder { get { return _SortOrder; } set { _SortOrder = value; } }
        bool _Obsolete;
        public bool Obsolete { get { return _Obsolete; } set { _Obsolete = value; } }
        Guid _MachineControllerTypeID = Guid.Empty;
        public Guid MachineControllerTypeID { get { return _MachineControllerTypeID; } set { _MachineControllerTypeID = value; } }

        /// <summary>
        /// Each read builds a new MachineControllerType from the stored ID, so changes made to a
        /// returned instance are not kept here. Setting null is ignored, and a non-null value
        /// contributes only its ID.
        /// </summary>
        public MachineControllerType MachineControllerType
        {
            get { return new MachineControllerType(DBInfo, this._MachineControllerTypeID); }
            set { if (value != null) { this._MachineControllerTypeID = value.MachineControllerTypeID; } }
        }

        Guid _AirCartTemplateMachineControllerID = Guid.Empty;
        public Guid AirCartTemplateMachineControllerID { get { return _AirCartTemplateMachineControllerID; } set { _AirCartTemplateMachineControllerID = value; } }

        /// <summary>
        /// The primary key serves as the row identity for BaseRow.
        /// </summary>
        public override Guid RowID()
        {
            return this._AirCartMachineControllerID;
        }

        /// <summary>
        /// Creates an unsaved object whose ID stays Guid.Empty until SaveObject assigns one.
        /// </summary>
        public AirCartMachineController(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// If the ID is Guid.Empty or no row matches, Load clears every field, including the ID.
        /// For example, constructing with a missing ID and then calling Save inserts the row under
        /// a newly generated Guid unless the caller sets AirCartMachineControllerID first.
        /// </summary>
        public AirCartMachineController(DBInfo dbinfo, Guid aircartmachinecontrollerID)
        {
            init();
            DBInfo = dbinfo;
            Load(aircartmachinecontrollerID);
        }

        /// <summary>
        /// These table and object names are for BaseRow, because the SQL in this class names the
        /// table directly.
        /// </summary>
        void init()
        {
            this.TableName = "aircartmachinecontrollers";
            this.ObjectName = "aircartmachinecontroller";
        }

        /// <summary>
        /// Returns true only when a row was found and copied in. An empty ID skips the query
        /// entirely.
        /// </summary>
        bool Load(Guid aircartmachinecontrollerID)
        {
            bool returnValue = false;
            if (aircartmachinecontrollerID != Guid.Empty)
            {
                // All instances lock the same type object, so reads and writes from different
                // threads run one at a time.
                lock (typeof(DatabaseLocker))
                {
                    string cmdline = "SELECT * FROM aircartmachinecontrollers WHERE aircartmachinecontrollerid=@aircartmachinecontrollerid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
                        {
                            cmd.Parameters.AddWithValue("@aircartmachinecontrollerid", aircartmachinecontrollerID);
                            using (SRSQLiteDataAdapter adpt = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable tbl = new DataTable();
                                adpt.Fill(tbl);
                                // Only the first matching row is used.
                                if (tbl != null && tbl.Rows.Count > 0)
                                {
                                    DataRow row = tbl.Rows[0];
                                    this._AirCartMachineControllerID = aircartmachinecontrollerID;
                                    // These direct casts throw InvalidCastException when a column
                                    // holds NULL, so each of these columns must be filled in every
                                    // row.
                                    this._AirCartID = (Guid)row["aircartid"];
                                    this._AirCartMachineControllerID = aircartmachinecontrollerID;
                                    this._Description = row["description"].ToString();
                                    this._AirCartMachineControllerID = aircartmachinecontrollerID;
                                    this._SortOrder = (long)row["sortorder"];
                                    this._AirCartMachineControllerID = aircartmachinecontrollerID;
                                    this._MachineControllerTypeID = (Guid)row["machinecontrollertypeid"];
                                    this._AirCartMachineControllerID = aircartmachinecontrollerID;
									this._AirCartTemplateMachineControllerID = (Guid)row["aircarttemplatemachinecontrollerid"];
									
                                    // SQLite holds the flag as an integer, and any nonzero value
                                    // counts as true. For example, 1 gives true and 0 gives false.
                                    long lo = (long)row["obsolete"];
                                    this._Obsolete = lo != 0;

                                    long ld = (long)row["deleted"];
                                    Deleted = ld != 0;
                                    ExistsInDatabase = true;
                                    returnValue = true;

                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            // Clearing the object on failure keeps values from an earlier state out of a later
            // Save.
            if (!returnValue)
            {
                ClearObject();
            }
            return returnValue;
        }


        /// <summary>
        /// Resets the fields to their defaults and marks the object as not stored, which is the
        /// state a new instance has.
        /// </summary>
        void ClearObject()
        {
            this._AirCartMachineControllerID = Guid.Empty;
            this._AirCartID = Guid.Empty;
            this._Description = "";
            this._SortOrder = 0;
            this._MachineControllerTypeID = Guid.Empty;
            this._AirCartTemplateMachineControllerID = Guid.Empty;
            this._Obsolete = false;

            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Records a new revision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Writes without calling NewRevision. The factory uses this when applying a received
        /// revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Probes for the row in one locked block, then writes in a separate locked block. The lock
        /// is released between the probe and the write.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (_AirCartMachineControllerID == Guid.Empty)
            {
                _AirCartMachineControllerID = Guid.NewGuid();
            }

            bool updatefirm = false;
            lock (typeof(DatabaseLocker))
            {
                string cmdline = "Select aircartmachinecontrollerid From aircartmachinecontrollers WHERE aircartmachinecontrollerid = @aircartmachinecontrollerid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@aircartmachinecontrollerid", _AirCartMachineControllerID);
                        using (SRSQLiteDataAdapter adpt = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable tbl = new DataTable();
                            adpt.Fill(tbl);
                            if (tbl != null && tbl.Rows.Count > 0)
                            {
                                updatefirm = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }

            // An existing row is updated and a missing row is inserted.
            if (updatefirm)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

        }

        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written.
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // The statement also writes the deleted column from the inherited Deleted flag, so
                // a row saved while Deleted is true is stored as deleted.
                string cmdline = "UPDATE aircartmachinecontrollers SET aircartid=@aircartid,description=@description,sortorder=@sortorder,machinecontrollertypeid=@machinecontrollertypeid,aircarttemplatemachinecontrollerid=@aircarttemplatemachinecontrollerid,obsolete=@obsolete,deleted=@deleted  WHERE aircartmachinecontrollerid=@aircartmachinecontrollerid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
                    {
                        cmd.Parameters.AddWithValue("@aircartid", _AirCartID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", _AirCartTemplateMachineControllerID);
						cmd.Parameters.AddWithValue("@aircartmachinecontrollerid", _AirCartMachineControllerID);
                        // Booleans are stored as 1 or 0 to match the integer columns read back in
                        // Load.
                        long lo = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", lo);
                        long ld = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", ld);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }


            // The Update event fires after the lock is released and carries both the controller ID
            // and the air cart ID.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.AirCartMachineController_Changed(_AirCartMachineControllerID, this._AirCartID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// The insert sends the same columns and parameters as UpdateSaved, and raises a Create
        /// event instead of an Update event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string cmdline = "INSERT INTO aircartmachinecontrollers (aircartmachinecontrollerid,obsolete,aircartid,description,sortorder,machinecontrollertypeid,aircarttemplatemachinecontrollerid,deleted) VALUES (@aircartmachinecontrollerid,@obsolete,@aircartid,@description,@sortorder,@machinecontrollertypeid,@aircarttemplatemachinecontrollerid,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
                    {
                        cmd.Parameters.AddWithValue("@aircartid", _AirCartID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        cmd.Parameters.AddWithValue("@aircarttemplatemachinecontrollerid", _AirCartTemplateMachineControllerID);
                        cmd.Parameters.AddWithValue("@aircartmachinecontrollerid", _AirCartMachineControllerID);
                        long lo = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", lo);
                        long ld = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", ld);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.AirCartMachineController_Changed(_AirCartMachineControllerID, this._AirCartID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Records a deleted revision, then deletes.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets only obsolete to 1 in the database, and the row stays in the table. The IDs are
        /// copied before the write because ClearObject empties the fields, and the Destroy event
        /// still needs both values.
        /// </summary>
        public void Delete(bool AddRevision)
        {

            if (AddRevision)
            {
                NewDeletedRevision();
            }

            Guid tmpid = _AirCartMachineControllerID;
            Guid tmpid2 = _AirCartID;

            lock (typeof(DatabaseLocker))
            {
                string cmdline = "Update aircartmachinecontrollers set obsolete = 1 WHERE aircartmachinecontrollerid=@aircartmachinecontrollerid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(cmdline, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@aircartmachinecontrollerid", _AirCartMachineControllerID);
                        cmd.ExecuteNonQuery();
                        // ClearObject resets Deleted to false, so Deleted must be set to true
                        // after this call, not before.
                        ClearObject();
                    }
                    conn.Close();
                }
            }

            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.AirCartMachineController_Changed(tmpid, tmpid2, CREventTypeVerb.Destroy);
            }
        }

    }
}
