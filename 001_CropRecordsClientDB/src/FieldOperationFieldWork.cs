/*
 * Maps one row of the fieldoperationfieldworks SQLite table to an object that loads, inserts,
 * updates and soft-deletes itself. Every database step opens its own connection inside a lock on
 * the DatabaseLocker type, so callers pass no connection but DBInfo must be set first, which both
 * constructors do. Save decides between UPDATE and INSERT by first querying for the current ID,
 * and the two public Save overloads differ only in whether a new revision is recorded before the
 * write. A failed Load or a Delete resets all fields through ClearObject, so the ID is empty
 * afterwards.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWork.FieldOperationFieldWork;
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data;

namespace CropRecordsClientDB
{
    public class FieldOperationFieldWork : BaseRow, IFieldOperationFieldWork, IFieldOperationFieldWorkProperties
    {
        #region  RowID();
        /// <summary>
        /// Identifies the row to the base class by its primary GUID; it stays Guid.Empty until Load
        /// finds a row or SaveObject generates a new one.
        /// </summary>
        public override Guid RowID()
        {
            return _FieldOperationFieldWorkID;
        }
        #endregion

        #region Properties
        private Guid _FieldOperationFieldWorkID = Guid.Empty;
        private Guid _FieldOperationID = Guid.Empty;
        public Guid FieldOperationID
        {
            get { return _FieldOperationID; }
            set
            {
                _FieldOperationID = value;
            }
        }
        public Guid FieldOperationFieldWorkID
        {
            get { return _FieldOperationFieldWorkID; }
            set
            {
                _FieldOperationFieldWorkID = value;
            }
        }
        private string _Notes = "";
        public string Notes
        {
            get { return _Notes; }
            set
            {
                _Notes = value;
            }
        }
        private Guid _FieldWorkOrderFieldWorkID = Guid.Empty;
        public Guid FieldWorkOrderFieldWorkID
        {
            get { return _FieldWorkOrderFieldWorkID; }
            set
            {
                _FieldWorkOrderFieldWorkID = value;
            }
        }
        /// <summary>
        /// Only the ID is stored here; each get builds a fresh FieldWorkOrderFieldWork from DBInfo
        /// and the current ID, so changes made to a returned instance are not kept by this object.
        /// Setting null leaves the stored ID unchanged.
        /// </summary>
        public FieldWorkOrderFieldWork FieldWorkOrderFieldWork
        {
            get { return new FieldWorkOrderFieldWork(DBInfo, FieldWorkOrderFieldWorkID); }
            set
            {
                if ((value != null))
                {
                    _FieldWorkOrderFieldWorkID = value.FieldWorkOrderFieldWorkID;
                }
            }
        }
        private string _FieldWorkType = "";
        public string FieldWorkType
        {
            get { return _FieldWorkType; }
            set
            {
                _FieldWorkType = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// init runs first so TableName and ObjectName are in place before DBInfo is assigned and
        /// used.
        /// </summary>
        public FieldOperationFieldWork(DBInfo dbinfo)
        {
            init();

            this.DBInfo = dbinfo;

        }
        /// <summary>
        /// Loads the given row during construction; if the ID is empty or no row matches, the
        /// object is left cleared with an empty ID rather than throwing.
        /// </summary>
        public FieldOperationFieldWork(DBInfo dbinfo, Guid FieldOperationFieldWorkID)
        {
            init();

            this.DBInfo = dbinfo;

            Load(FieldOperationFieldWorkID);
        }
        private void init()
        {
            TableName = "fieldoperationfieldworks";
            ObjectName = "fieldoperationfieldwork";
        }
        #endregion

        #region Delete
        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// The deleted revision is created before the UPDATE, while the ID is still set.
        /// ClearObject then empties every field, and Deleted is set true only afterwards because
        /// ClearObject resets it to false. The row stays in the table with deleted=1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if(AddRevision == true)
            {
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = "Update fieldoperationfieldworks set deleted=1 WHERE fieldoperationfieldworkid=@fieldoperationfieldworkid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fieldoperationfieldworkid", _FieldOperationFieldWorkID);
                        cmd.ExecuteNonQuery();

                        // From here on _FieldOperationFieldWorkID is Guid.Empty, so a later Save
                        // on this object would insert a new row under a fresh GUID instead of
                        // touching the deleted one.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            Deleted = true;
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes the row without adding a new revision, as when applying a revision that already
        /// exists; Save() is the overload that records one.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// The existence check does not filter on the deleted column, so a soft-deleted row with
        /// the same ID is updated in place rather than duplicated.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            //Create a new GUID for a new item.
            if (_FieldOperationFieldWorkID == Guid.Empty)
            {
                _FieldOperationFieldWorkID = Guid.NewGuid();
            }
            // Set only by the SELECT below; it picks UpdateSaved or InsertNew after this lock is
            // released, and each of those methods takes the lock again on its own.
            bool ItemExists = false;

            //Lock the database for only a few sectons.
            lock (typeof(DatabaseLocker))
            {
                //Check for existing item
                string sql = "SELECT fieldoperationfieldworkid FROM fieldoperationfieldworks WHERE fieldoperationfieldworkid=@fieldoperationfieldworkid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fieldoperationfieldworkid", _FieldOperationFieldWorkID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            // Any returned row counts as existing; only the key column is
                            // selected, so no other values are read here.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ItemExists = true;
                            }
                        }

                    }
                    conn.Close();
                }
            }

            //Update the database information
            if (ItemExists == true)
            {
                //Its update time
                UpdateSaved(AddRevision);
            }
            else
            {
                //It's a new item
                InsertNew(AddRevision);
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Returns true only when a row with this ID is found; an empty ID skips the query
        /// entirely. Any false result clears the object, so old field values never survive a failed
        /// load.
        /// </summary>
        public bool Load(Guid FieldOperationFieldWorkIDToLoad)
        {
            bool Result = false;
            if (FieldOperationFieldWorkIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = "SELECT * FROM fieldoperationfieldworks WHERE fieldoperationfieldworkid=@fieldoperationfieldworkid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldoperationfieldworkid", FieldOperationFieldWorkIDToLoad);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                // Only the first row is read, and soft-deleted rows load too, with
                                // Deleted set true.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    _FieldOperationFieldWorkID = FieldOperationFieldWorkIDToLoad;
                                    _Notes = dr["notes"].ToString();
                                    // Direct casts require these columns to come back as Guid; a
                                    // NULL or differently typed value throws InvalidCastException,
                                    // which this method does not catch.
                                    _FieldWorkOrderFieldWorkID = (Guid)dr["fieldworkorderfieldworkid"];
                                    // The deleted flag is stored as an integer; any nonzero value,
                                    // for example 1, becomes Deleted = true.
                                    long lDeleted = (long)dr["deleted"];
                                    Deleted = (lDeleted != 0);
                                    _FieldOperationID = (Guid)dr["fieldoperationid"];
                                    _FieldWorkType = dr["fieldworktype"].ToString();
                                    Result = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            if (Result == false)
            {
                ClearObject();
            }
            return Result;
        }
        #endregion
        #region private void UpdateSaved()
        /// <summary>
        /// Records the revision first when asked, then overwrites every column except the key with
        /// the current field values.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                //Update an existing item
                string sql = "UPDATE fieldoperationfieldworks SET notes=@notes,fieldoperationid=@fieldoperationid,fieldworkorderfieldworkid=@fieldworkorderfieldworkid,fieldworktype=@fieldworktype,deleted=@deleted " +
                    " WHERE fieldoperationfieldworkid=@fieldoperationfieldworkid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldoperationfieldworkid", _FieldOperationFieldWorkID);
                        cmd.Parameters.AddWithValue("@notes", _Notes);
                        cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
                        cmd.Parameters.AddWithValue("@fieldworkorderfieldworkid", _FieldWorkOrderFieldWorkID);
                        cmd.Parameters.AddWithValue("@fieldworktype", _FieldWorkType);
                        // Deleted is written as 1 or 0, the same encoding Load reads back.
                        long lDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }
        #endregion
        #region private void InsertNew()
        /// <summary>
        /// Uses the same columns and values as UpdateSaved; the ID is already set because
        /// SaveObject generates one when it is empty.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                //Its a new item
                string sql = "INSERT INTO fieldoperationfieldworks (fieldoperationfieldworkid,notes,fieldoperationid,fieldworkorderfieldworkid,fieldworktype,deleted) VALUES (@fieldoperationfieldworkid,@notes,@fieldoperationid,@fieldworkorderfieldworkid,@fieldworktype,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fieldoperationfieldworkid", _FieldOperationFieldWorkID);
                        cmd.Parameters.AddWithValue("@notes", _Notes);
                        cmd.Parameters.AddWithValue("@fieldoperationid", _FieldOperationID);
                        cmd.Parameters.AddWithValue("@fieldworkorderfieldworkid", _FieldWorkOrderFieldWorkID);
                        cmd.Parameters.AddWithValue("@fieldworktype", _FieldWorkType);
                        long lDeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", lDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }
        #endregion
        #region private void ClearObject()
        /// <summary>
        /// Resets every field to its default, including the ID and ExistsInDatabase; DBInfo,
        /// TableName and ObjectName are untouched, so the object can be loaded or saved again.
        /// </summary>
        private void ClearObject()
        {
            _FieldOperationFieldWorkID = Guid.Empty;
            _Notes = "";
            _FieldOperationID = Guid.Empty;
            _FieldWorkOrderFieldWorkID = Guid.Empty;
            _FieldWorkType = "";
            Deleted = false;
            ExistsInDatabase = false;

        }
        #endregion
    }
}
