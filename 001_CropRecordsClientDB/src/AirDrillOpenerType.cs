/*
 * Holds one air drill opener type row and reads and writes it in the airdrillopenertypes SQLite
 * table. The ID constructor loads the row, or leaves a blank object with an empty ID when none is
 * found. Save assigns a new GUID if the object has none, then queries for the ID to choose between
 * UPDATE and INSERT. Delete only sets the deleted flag. Each write may first record a revision
 * through the base class, runs under a lock on the DatabaseLocker type, and raises a change event
 * when the DBInfo has an event source.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.Json;

namespace CropRecordsClientDB
{
    public class AirDrillOpenerType : BaseRow, IAirDrillOpenerType
    {
        /// <summary>
        /// These defaults form the blank row; ClearObject restores the same values.
        /// </summary>
        Guid _AirDrillOpenerTypeID = Guid.Empty;
        string _OpenerType = "";
        long _SortOrder = 0;
        bool _Obsolete = false;
        /// <summary>
        /// The base class identifies the row by the opener type ID.
        /// </summary>
        public override Guid RowID()
        {
            return _AirDrillOpenerTypeID;
        }
        public Guid AirDrillOpenerTypeID
        {
            get { return _AirDrillOpenerTypeID; }
            set { _AirDrillOpenerTypeID = value; }
        }
        public string OpenerType
        {
            get { return _OpenerType; }
            set { _OpenerType = value; }
        }
        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }
        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }
        public AirDrillOpenerType(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row has this ID, Load clears the object, so AirDrillOpenerTypeID then reads
        /// Guid.Empty rather than the requested ID.
        /// </summary>
        public AirDrillOpenerType(DBInfo dbinfo, Guid airdrillopenertypeID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(airdrillopenertypeID);
        }
        /// <summary>
        /// Both constructors call this first, so the base class table and object names are set
        /// before DBInfo and Load are used.
        /// </summary>
        void init()
        {
            this.TableName = "airdrillopenertypes";
            this.ObjectName = "airdrillopenertype";
        }
        /// <summary>
        /// Returns true only when a row with this ID was found. An empty ID skips the query, and on
        /// every miss the object is cleared.
        /// </summary>
        private bool Load(Guid airdrillopenerTypeID)
        {
            bool lv_Exists = false;
            if (airdrillopenerTypeID != Guid.Empty)
            {
                string sqlSelect = "SELECT * FROM airdrillopenertypes WHERE airdrillopenertypeid=@airdrillopenertypeid";
                // Locking on the DatabaseLocker type serializes this work with every other block
                // in the process that locks the same type.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(sqlSelect, connection))
                        {
                            command.Parameters.AddWithValue("@airdrillopenertypeid", airdrillopenerTypeID);
                            using (SRSQLiteDataAdapter sqlite_da = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sqlite_da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    this._AirDrillOpenerTypeID = airdrillopenerTypeID;
                                    this._OpenerType = dr["openertype"].ToString();
                                    this._AirDrillOpenerTypeID = airdrillopenerTypeID;
                                    // These casts require sortorder, obsolete and deleted to come
                                    // back as 64-bit integers; a NULL or any other type throws
                                    // InvalidCastException. Any nonzero flag reads as true, e.g.
                                    // obsolete 2 gives Obsolete true.
                                    this._SortOrder = (long)dr["sortorder"];
                                    long longObsolete = (long)dr["obsolete"];
                                    this._Obsolete = (longObsolete == 0 ? false : true);
                                    long longDeleted = (long)dr["deleted"];
                                    this.Deleted = (longDeleted == 0 ? false : true);
                                    this.ExistsInDatabase = true;
                                    lv_Exists = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            if (!lv_Exists)
            {
                ClearObject();
            }
            return lv_Exists;
        }
        /// <summary>
        /// Resets every field to the blank state, including ExistsInDatabase and Deleted.
        /// </summary>
        private void ClearObject()
        {
            this._AirDrillOpenerTypeID = Guid.Empty;
            this._OpenerType = "";
            this._SortOrder = 0;
            this._Obsolete = false;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }
        /// <summary>
        /// Saves and records a new revision first.
        /// </summary>
        public void Save()
        {
            this.SaveObject(true);
        }
        /// <summary>
        /// Saves without recording a new revision. The sync factory calls this when applying an
        /// incoming revision it has already converted.
        /// </summary>
        public void Save(Revision rev)
        {
            this.SaveObject(false);
        }
        /// <summary>
        /// An empty ID is replaced by a fresh GUID, so a new object gets its key on first save. The
        /// table, not ExistsInDatabase, decides the path: a row with this ID, even one marked
        /// deleted, is updated; otherwise one is inserted.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (this._AirDrillOpenerTypeID == Guid.Empty)
            {
                this._AirDrillOpenerTypeID = System.Guid.NewGuid();
            }
            bool lv_Exists = false;

            lock (typeof(DatabaseLocker))
            {
                string sqlSelect = "Select airdrillopenertypeid From airdrillopenertypes WHERE airdrillopenertypeid = @airdrillopenertypeid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sqlSelect, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@airdrillopenertypeid", _AirDrillOpenerTypeID);
                        using (SRSQLiteDataAdapter sqlite_da = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sqlite_da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                lv_Exists = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }

            if (lv_Exists)
            {
                this.UpdateSaved(AddRevision);
            }
            else
            {
                this.InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// The revision is recorded before the row is written. Every column, including deleted,
        /// comes from the object, so saving an object whose Deleted is true marks the row deleted.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sqlUpdate = "UPDATE airdrillopenertypes SET openertype=@openertype,sortorder=@sortorder,obsolete=@obsolete,deleted=@deleted " +
                                " WHERE airdrillopenertypeid=@airdrillopenertypeid;";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlUpdate, connection))
                    {
                        cmd.Parameters.AddWithValue("@openertype", _OpenerType);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.Parameters.AddWithValue("@airdrillopenertypeid", _AirDrillOpenerTypeID);
                        long longObsolete = ((_Obsolete) ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", longObsolete);
                        long longDeleted = ((Deleted) ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", longDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // The Update event is raised inside the lock, after the write, and only when an
                // event source is set.
                this.ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.AirDrillOpenerType_Changed(_AirDrillOpenerTypeID, CREventTypeVerb.Update);
                }
            }
        }
        /// <summary>
        /// A plain INSERT, which relies on SaveObject having found no row with this ID.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sqlInsert = "INSERT INTO airdrillopenertypes (airdrillopenertypeid,obsolete,openertype,sortorder,deleted)" +
                    " VALUES (@airdrillopenertypeid,@obsolete,@openertype,@sortorder,@deleted);";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlInsert, connection))
                    {
                        cmd.Parameters.AddWithValue("@openertype", _OpenerType);
                        cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                        cmd.Parameters.AddWithValue("@airdrillopenertypeid", _AirDrillOpenerTypeID);
                        long longObsolete = ((_Obsolete) ? 1 : 0);
                        cmd.Parameters.AddWithValue("@obsolete", longObsolete);
                        long longDeleted = ((Deleted) ? 1 : 0);
                        cmd.Parameters.AddWithValue("@deleted", longDeleted);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // Raises a Create event for the new ID, again only when an event source is set.
                this.ExistsInDatabase = true;
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.AirDrillOpenerType_Changed(_AirDrillOpenerTypeID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            this.Delete(true);
        }
        /// <summary>
        /// Sets deleted = 1 instead of removing the row, so Load still finds it and reports Deleted
        /// true, while the manager's listing skips it.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }

            // ClearObject below resets the ID to empty, so the ID is captured here for the Destroy
            // event.
            Guid lv_ManagementUnitID = _AirDrillOpenerTypeID;
            lock (typeof(DatabaseLocker))
            {
                string sqlDelete = "Update airdrillopenertypes set deleted = 1 WHERE airdrillopenertypeid=@airdrillopenertypeid";
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sqlDelete, connection))
                    {
                        connection.Open();
                        cmd.Parameters.AddWithValue("@airdrillopenertypeid", _AirDrillOpenerTypeID);
                        cmd.ExecuteNonQuery();
                        this.ClearObject();
                    }
                    connection.Close();
                }
            }
            // Set after ClearObject, so the object ends with an empty ID, ExistsInDatabase false
            // and Deleted true.
            this.Deleted = true;
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.AirDrillOpenerType_Changed(lv_ManagementUnitID, CREventTypeVerb.Destroy);
            }
        }
    }
}
