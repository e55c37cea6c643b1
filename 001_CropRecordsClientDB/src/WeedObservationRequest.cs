/*
 * Maps one row of the weedobservationrequests SQLite table to an object that can load, insert,
 * update and soft-delete itself. Save chooses between UPDATE and INSERT by first querying for the
 * row's ID. Each database step runs under a lock on typeof(DatabaseLocker) with its own
 * connection. Save() and Delete() record a revision through inherited methods before writing,
 * while Save(Revision) and Delete(false) skip that. A failed Load clears the object, including its
 * ID, so a later save gets a fresh ID.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Security.Principal;

namespace CropRecordsClientDB
{
    public class WeedObservationRequest : BaseRow, CropRecordsPCL.Models.IWeedObservationRequest
    {
        /// <summary>
        /// Reports WeedObservationRequestID as the generic row ID for inherited code.
        /// </summary>
        public override Guid RowID()
        {
            return WeedObservationRequestID;
        }
        public System.Guid WeedObservationRequestID { get; set; } = Guid.Empty;
        public System.Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public FieldWorkOrder FieldWorkOrder 
        { 
            get 
            { 
                // Each read builds a new FieldWorkOrder from DBInfo and the current ID, so edits
                // to the returned object are not held here. Assigning null leaves FieldWorkOrderID
                // unchanged.
                return new FieldWorkOrder(DBInfo,  FieldWorkOrderID); 
            } 
            set 
            {
                if (value != null)
                {
                    FieldWorkOrderID = value.FieldWorkOrderID;
                }
            }
        }
        public CropRecordsPCL.Models.IFieldWorkOrder IFieldWorkOrder
        {
            get
            {
                // Same behaviour as FieldWorkOrder, exposed through the model interface.
                return new FieldWorkOrder(DBInfo, FieldWorkOrderID);
            }
            set
            {
                if (value != null)
                {
                    FieldWorkOrderID = value.FieldWorkOrderID;
                }
            }
        }
        public string Notes { get; set; } = "";
        public string Description { get; set; } = "";
        public string WeedObservationRequestType { get; set; } = "";


        

        public WeedObservationRequest(DBInfo dbinfo)
        {
            // init runs first, so TableName and ObjectName are set on every instance.
            init();
            this.DBInfo = dbinfo;
        }

        public WeedObservationRequest(DBInfo dbinfo, Guid WeedObservationRequestID)
        {
            init();
            this.DBInfo = dbinfo;
            // If no row has this ID, Load clears the object, leaving WeedObservationRequestID at
            // Guid.Empty rather than the requested value.
            Load(WeedObservationRequestID);
        }
        void init()
        {
            TableName = "weedobservationrequests";
            ObjectName = "weedobservationrequest";
        }

        /// <summary>
        /// The revision argument is not read. The only difference from Save() is that no new
        /// revision is created.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }
        public  void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Ensures a non-empty ID, checks whether that ID already has a row, then updates or
        /// inserts. The existence check and the write each take the lock separately.
        /// </summary>
        void SaveObject(Boolean AddRevision)
        {
            // generate a new ID if necessary
            if (this.WeedObservationRequestID == Guid.Empty)
            {
                this.WeedObservationRequestID = Guid.NewGuid();
            }
            Boolean UpdateExisting = false;

            // check if it's already in the database
            lock (typeof(DatabaseLocker))
            {
                String sql = "SELECT weedobservationrequestid FROM weedobservationrequests WHERE weedobservationrequestid=@weedobservationrequestid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@weedobservationrequestid", this.WeedObservationRequestID);

                    using (SRSQLiteDataAdapter a = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {
                        DataTable t = new DataTable();
                        a.Fill(t);

                        // Any returned row means the ID exists, whether or not it is soft-deleted,
                        // so a deleted row is updated rather than inserted again.
                        if (t != null && t.Rows.Count > 0)
                        {
                            UpdateExisting = true;
                        }
                    }

                    conn.Close();
                }
            }

            // insert or update as necessary
            if (UpdateExisting == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        public Boolean Load(Guid WeedObservationRequestIDToLoad)
        {
            Boolean Success = false;

            // if we don't have an id, then we're done
            if (WeedObservationRequestIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    String sql = "SELECT * FROM weedobservationrequests WHERE weedobservationrequestid=@weedobservationrequestid";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@weedobservationrequestid", WeedObservationRequestIDToLoad);

                            using (SRSQLiteDataAdapter a = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable t = new DataTable();
                                a.Fill(t);

                                if (t != null && t.Rows.Count > 0)
                                {
                                    DataRow r = t.Rows[0];

                                    WeedObservationRequestID = WeedObservationRequestIDToLoad;
                                    // fieldworkorderid is NOT NULL in the table, so this cast does
                                    // not meet DBNull.
                                    FieldWorkOrderID = (Guid)r["fieldworkorderid"];
                                    Notes = r["notes"].ToString();
                                    Description = r["description"].ToString();
                                    // The deleted column is read as a 64-bit integer; any non-zero
                                    // value counts as deleted.
                                    Deleted = ((Int64)r["deleted"]) != 0;
                                    WeedObservationRequestType = r["weedobservationrequesttype"].ToString();

                                    Success = true;
                                    // ExistsInDatabase is set only when a row was found; the
                                    // failure path below resets it through Clear.
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }

            // if that row wasn't there, we should make sure this is clear
            if (Success == false)
            {
                // Covers both an empty ID and a missing row, so stale values from an earlier load
                // do not remain.
                Clear();
            }
            return Success;
        }

        void UpdateSaved(Boolean AddRevision)
        {
            // NewRevision is called before the UPDATE, so an exception in the write comes after
            // the revision was already created.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                String sql = "UPDATE weedobservationrequests SET fieldworkorderid=@fieldworkorderid,notes=@notes,description=@description,weedobservationrequesttype=@weedobservationrequesttype,deleted=@deleted " +
                    " WHERE weedobservationrequestid=@weedobservationrequestid;";
                using(SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)){
                    conn.Open();
                using(SQLiteCommand cmd = new SQLiteCommand(sql, conn)) {
                cmd.Parameters.AddWithValue("@weedobservationrequestid", this.WeedObservationRequestID);
                cmd.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
                cmd.Parameters.AddWithValue("@notes", this.Notes);
                cmd.Parameters.AddWithValue("@description", this.Description);
                cmd.Parameters.AddWithValue("@weedobservationrequesttype", this.WeedObservationRequestType);
                // Booleans are stored as 1 or 0 in the INTEGER deleted column.
                cmd.Parameters.AddWithValue("@deleted", this.Deleted == true ? 1 : 0);
                cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        void InsertNew(Boolean AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                 // Inserts every column, including deleted, so a new row can be stored already
                 // marked deleted.
                 String sql = "INSERT INTO weedobservationrequests (weedobservationrequestid,fieldworkorderid,notes,description,weedobservationrequesttype,deleted) VALUES (@weedobservationrequestid,@fieldworkorderid,@notes,@description,@weedobservationrequesttype,@deleted);";
                using(SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString)){
                    conn.Open();
                using(SQLiteCommand cmd = new SQLiteCommand(sql, conn)) {
                cmd.Parameters.AddWithValue("@weedobservationrequestid", this.WeedObservationRequestID);
                cmd.Parameters.AddWithValue("@fieldworkorderid", this.FieldWorkOrderID);
                cmd.Parameters.AddWithValue("@notes", this.Notes);
                cmd.Parameters.AddWithValue("@description", this.Description);
                cmd.Parameters.AddWithValue("@weedobservationrequesttype", this.WeedObservationRequestType);
                cmd.Parameters.AddWithValue("@deleted", this.Deleted == true ? 1 : 0);
                cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Resets every field to the same defaults as the property initializers and marks the
        /// object as not stored.
        /// </summary>
        void Clear()
        {
            WeedObservationRequestID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            Notes = "";
            Description = "";
            WeedObservationRequestType = "";
            Deleted = false;

            ExistsInDatabase = false;
        }

        /// <summary>
        /// Soft delete that records a deleted revision by default.
        /// </summary>
        public  void Delete() { Delete(true); }
        public  void Delete(Boolean AddRevision) 
        {
            if (AddRevision == true)
            {
                // Called before Clear, while WeedObservationRequestID still holds the row being
                // deleted.
                NewDeletedRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // delete from the database
                String sql = "Update weedobservationrequests set deleted=1 WHERE weedobservationrequestid=@weedobservationrequestid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    // The row is kept and only flagged deleted=1; its other columns are left as
                    // they were.
                    cmd.Parameters.AddWithValue("@weedobservationrequestid", this.WeedObservationRequestID);

                    // Clear runs after the UPDATE. It wipes the ID and other fields from this
                    // object, while the row stays in the table.
                    cmd.ExecuteNonQuery();
                    // clear everything
                    Clear();
                    
                    conn.Close();
                }
            }
            // Deleted is set after Clear, which reset it to false. The ID is now Guid.Empty, so
            // calling Save afterwards would insert a new row with a new ID rather than touch the
            // deleted one.
            Deleted = true;
        }


        
    }
}
