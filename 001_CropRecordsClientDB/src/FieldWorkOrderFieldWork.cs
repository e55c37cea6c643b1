/*
 * Keeps one row of the SQLite fieldworkorderfieldworks table in memory, tying a field work order
 * id to notes, a description and a field work type. Constructors set the table and object names on
 * the base row, and the id overload then calls Load, which fills the fields or, when no row
 * matches, clears them. SaveObject gives the row a new Guid if it has none, checks whether that id
 * exists and then calls UpdateSaved or InsertNew. The parameterless Save and Delete record a
 * revision first, while Save(Revision) and Delete(false) skip it. Every query opens its own
 * connection inside a lock on typeof(DatabaseLocker).
 */
using System;
using System.Data;
using System.Data.SQLite;
using NLog;
using Newtonsoft.Json;
namespace CropRecordsClientDB
{
    public class FieldWorkOrderFieldWork :  BaseRow, CropRecordsPCL.Models.IFieldWorkOrderFieldWork
    {
        /// <summary>
        /// Primary key; Guid.Empty means the object has not been saved or loaded, and SaveObject
        /// replaces it with a new Guid.
        /// </summary>
        private Guid _FieldWorkOrderFieldWorkID =  Guid.Empty;
        private Guid _FieldWorkOrderID =  Guid.Empty;
        private String _Notes = "";
        private String _Description = "";
        private string _FieldWorkType = "";

        /// <summary>
        /// Returns the primary key as the row id, which stays Guid.Empty until a save or a
        /// successful load.
        /// </summary>
        public override Guid RowID()
        {
            return _FieldWorkOrderFieldWorkID;
        }
        public Guid FieldWorkOrderFieldWorkID
        {
            get { return _FieldWorkOrderFieldWorkID; }
            set { _FieldWorkOrderFieldWorkID = value; }
        }
        public Guid FieldWorkOrderID
        {
            get { return _FieldWorkOrderID; }
            set {_FieldWorkOrderID = value ; }
        }
        public FieldWorkOrder FieldWorkOrder
        {
            // Every read builds and loads a new FieldWorkOrder from the stored id, so each access
            // runs a query and changes made to the returned object are not kept here.
            get { return new FieldWorkOrder(DBInfo, _FieldWorkOrderID); }
            set
            {
                // Only the id is copied; assigning null leaves the current link as it was.
                if(value!=null) {_FieldWorkOrderID = value.FieldWorkOrderID; }
                
            }
        }
        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public String FieldWorkType
        {
            get
            {
                return _FieldWorkType;
            }
            set
            {
                _FieldWorkType = value;
            }
        }

        /// <summary>
        /// Builds an empty row without reading the database; DBInfo must be set before any save or
        /// load.
        /// </summary>
        public FieldWorkOrderFieldWork(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// If the id is empty or has no row, Load clears every field, so ExistsInDatabase is false
        /// afterwards.
        /// </summary>
        public FieldWorkOrderFieldWork(DBInfo dbinfo,Guid FieldWorkOrderFieldWorkID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FieldWorkOrderFieldWorkID);
        }
        /// <summary>
        /// Sets the base row's table and object names and runs first in both constructors.
        /// </summary>
        private void init()
        {
            TableName = "fieldworkorderfieldworks";
            ObjectName = "fieldworkorderfieldwork";
        }
        /// <summary>
        /// Writes without creating a new revision; the sync factory calls this with a revision it
        /// has already built from a received change.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        //Database Methods
        /// <summary>
        /// Save or Update FieldWorkOrderFieldWork object in Database.
        /// </summary>
        public void Save()
        {
            // Passes true, so a new revision is recorded before the insert or update.
            SaveObject(true);
        }
        /// <summary>
        /// Example: a new object with an empty id gets a fresh Guid, the SELECT finds no row and
        /// InsertNew runs; a second save finds that row and runs UpdateSaved.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (_FieldWorkOrderFieldWorkID == Guid.Empty)
            {
                _FieldWorkOrderFieldWorkID = System.Guid.NewGuid();
            }
            bool exists = false;
            // The lock covers only the existence check; UpdateSaved and InsertNew each take it
            // again for their own write.
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT fieldworkorderfieldworkid FROM fieldworkorderfieldworks WHERE fieldworkorderfieldworkid=@fieldworkorderfieldworkid";
                using (SQLiteConnection cn1 = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd1 = new SQLiteCommand(sql, cn1))
                    {
                        cn1.Open();
                        cmd1.Parameters.AddWithValue("@fieldworkorderfieldworkid", _FieldWorkOrderFieldWorkID);

                        using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd1, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            // A single returned row is enough to send the save down the UPDATE
                            // path.
                            if(dt != null && dt.Rows.Count > 0) { exists = true; }
                        }
                    }
                    cn1.Close();
                }
            }

            if (exists)
            {
                UpdateSaved(AddRevision);
            } else
                {                    InsertNew(AddRevision);                }
        }
        /// <summary>
        /// Load FieldWorkOrderFieldWork with the GUID provided.
        /// </summary>
        /// 
        /// <param name="FieldWorkOrderFieldWorkIDToLoad">The FieldWorkOrderFieldWorkID</param>
        /// <returns>True if loaded</returns>
        public bool Load(Guid FieldWorkOrderFieldWorkIDToLoad)
        {
            bool retval = false;
            // An empty id skips the query, so retval stays false and the object is cleared below.
            if (FieldWorkOrderFieldWorkIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String loadsql = "SELECT * FROM fieldworkorderfieldworks WHERE fieldworkorderfieldworkid=@fieldworkorderfieldworkid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {

                        cn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(loadsql, cn))
                        {
                            cmd.Parameters.AddWithValue("@fieldworkorderfieldworkid", FieldWorkOrderFieldWorkIDToLoad);

                            using (var da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    //we have data load it.
                                    DataRow obj = dt.Rows[0];
                                    _FieldWorkOrderFieldWorkID = FieldWorkOrderFieldWorkIDToLoad;
                                    // These casts expect a Guid in fieldworkorderid and an integer
                                    // in deleted; a NULL in either throws, and with no catch here
                                    // the exception reaches the caller.
                                    _FieldWorkOrderID = (Guid)obj["fieldworkorderid"];
                                    _Notes = obj["notes"].ToString();
                                    _Description = obj["description"].ToString();
                                    long intdeleted = (long)obj["deleted"];
                                    // Any nonzero stored value counts as deleted, matching the 0/1
                                    // written on save.
                                    Deleted = intdeleted == 0 ? false : true;
                                    _FieldWorkType = obj["fieldworktype"].ToString();
                                    retval = true;
                                    ExistsInDatabase = true;


                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            // Clearing on a miss means no values from an earlier load are left behind.
            if (retval == false)
            {
                ClearObject();
            }
            return retval;
        }

        /// <summary>
        /// Update existing Saved Database FieldWorkOrderFieldWork
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // Every column, deleted included, is written, so saving an object whose Deleted
                // flag is false marks a soft-deleted row as not deleted again.
                string sql = "UPDATE fieldworkorderfieldworks SET fieldworkorderid=@fieldworkorderid,notes=@notes,description=@description,fieldworktype=@fieldworktype,deleted=@deleted " +
                            " WHERE fieldworkorderfieldworkid=@fieldworkorderfieldworkid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderfieldworkid", _FieldWorkOrderFieldWorkID);
                        cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@notes", _Notes);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fieldworktype", _FieldWorkType);
                        // Booleans are stored as 0 or 1 integers.
                        long intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Insert new FieldWorkOrderFieldWork 
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            // As in UpdateSaved, any revision is recorded before the INSERT runs.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // A plain INSERT; if the id were already present the statement would fail, so this
                // runs only after SaveObject found no row.
                string sql = "INSERT INTO fieldworkorderfieldworks (fieldworkorderfieldworkid,fieldworkorderid,notes,description,fieldworktype,deleted) " +
                        " VALUES (@fieldworkorderfieldworkid,@fieldworkorderid,@notes,@description,@fieldworktype,@deleted);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cmd.Parameters.AddWithValue("@fieldworkorderfieldworkid", _FieldWorkOrderFieldWorkID);
                        cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
                        cmd.Parameters.AddWithValue("@notes", _Notes);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fieldworktype", _FieldWorkType);
                        long intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);

                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Returns the object to the state of a freshly built one, including the Deleted and
        /// ExistsInDatabase flags.
        /// </summary>
        private void ClearObject()
        {
            //Clear Object
            _FieldWorkOrderFieldWorkID = Guid.Empty;
            _FieldWorkOrderID = Guid.Empty;
            _Notes = "";
            _Description = "";
            _FieldWorkType = "";
            Deleted = false;
            ExistsInDatabase = false;
        }
        public void Delete()
        {
            // Records a deleted revision before marking the row.
            Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string sql = "Update fieldworkorderfieldworks set deleted=1 WHERE fieldworkorderfieldworkid=@fieldworkorderfieldworkid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@fieldworkorderfieldworkid", _FieldWorkOrderFieldWorkID);

                        cmd.ExecuteNonQuery();
                        // The fields are cleared right after the UPDATE, so the id is Guid.Empty
                        // from then on.
                        ClearObject();
                    }
                    cn.Close();
                }
                // Set after the clear, so the object reports Deleted with empty fields; calling
                // Delete again would match no row.
                Deleted = true;
            }
        }
    }
}
