/*
 * Address maps one row of the SQLite addresses table onto an object that can be loaded, saved and
 * soft-deleted by its Guid key. Load fills the fields from the row and clears them if no row
 * matches. SaveObject checks whether the key is already in the table and then calls UpdateSaved or
 * InsertNew. Delete only sets the deleted flag. Each database step opens its own connection while
 * holding a lock on the DatabaseLocker type. After each write, Address_Changed is published
 * through DBInfo.CREventSource when one is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using CropRecordsClientDB_Standard;
    /// <summary>
    /// An instance holds one address. DBInfo must be set before any load, save or delete, because
    /// each of these reads its connection string.
    /// </summary>
    public class Address : BaseRow, CropRecordsPCL.Models.IAddress, CropRecordsPCL.Models.Address.IAddressProperties {
        
        #region Variables

        /// <summary>
        /// Guid.Empty means no key has been given yet, and SaveObject replaces it with a new Guid.
        /// </summary>
        public System.Guid AddressID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// The text fields start as empty strings rather than null, so the insert and update
        /// parameters always carry a value.
        /// </summary>
        public string Country { get; set; } = "";
        public string State { get; set; } = "";
        public string City { get; set; } = "";
        public string Street { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string Attn { get; set; } = "";

        #endregion // Class Variables
        #region Constructors
        /// <summary>
        /// This creates an unsaved address. Because AddressID stays empty, the first Save generates
        /// a key and inserts a row.
        /// </summary>
        public Address(DBInfo dbinfo) {
            this.init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo is assigned before Load, because Load needs its connection string. If no row
        /// matches, the fields are cleared but the requested id is kept.
        /// </summary>
        public Address(DBInfo dbinfo, System.Guid AddressID) {
            this.init();
            this.DBInfo = dbinfo;
            this.Load(AddressID);
            }
        /// <summary>
        /// TableName and ObjectName are the BaseRow values for this row type.
        /// </summary>
        private void init() {
            TableName = "addresses";
            this.ObjectName = "address";
        }
        #endregion // Constructors
        #region Properties

        #endregion
        #region Methods

        /// <summary>
        /// This re-reads the row for the current AddressID. It returns false and blanks the fields
        /// if the row is gone or the id is empty.
        /// </summary>
        public bool Reload() {
            return this.Load(AddressID);
            }
        /// <summary>
        /// This returns true only when a matching row was read. On any other outcome the fields are
        /// reset and AddressID is set to the requested id.
        /// </summary>
        public bool Load(System.Guid AddressIDToLoad) {
            bool retVal = false;
            // An empty Guid skips the query, so retVal stays false and the object is cleared
            // below.
            if (AddressIDToLoad != System.Guid.Empty) { 
                // Locking on the type object serialises every database access that uses this lock
                // within the process, across all instances.
                lock (typeof(DatabaseLocker)) {
                    string SQL = "SELECT * FROM addresses WHERE addressid=@addressid";
                    using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn)) {
                            cmd.Parameters.AddWithValue("@addressid", AddressIDToLoad);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger)) {
                                System.Data.DataTable dt = new System.Data.DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0) {
                                    // Only the first returned row is read.
                                    System.Data.DataRow dr = dt.Rows[0];
                                    this.AddressID = AddressIDToLoad;
                                    // A NULL column arrives as DBNull, whose ToString gives an
                                    // empty string, so missing text loads as "".
                                    this.Country = dr["country"].ToString();
                                    this.State = dr["state"].ToString();
                                    this.City = dr["city"].ToString();
                                    this.Street = dr["street"].ToString();
                                    this.PostalCode = dr["postalcode"].ToString();
                                    this.Attn = dr["attn"].ToString();
                                    // The unboxing cast needs the column to hold an integer, as
                                    // stored by UpdateSaved and InsertNew. A NULL here would
                                    // throw. For example, 1 loads as Deleted = true and 0 as
                                    // false.
                                    Int64 deleted = ((Int64)dr["deleted"]);
                                    this.Deleted = deleted != 0;

                                    this.ExistsInDatabase = true;
                                    retVal = true;
                                } // If dt has rows
                            }
                        }
                        cn.Close();
                    }
                }
            }

            if (!retVal) {
                //  There wasn't an address record in the database to load.
                this.ClearObject();
                // The requested id is restored after ClearObject, so a later Save writes a row
                // under that id.
                this.AddressID = AddressIDToLoad;
            }
            return retVal;
        }
        private void ClearObject() {
            this.AddressID = System.Guid.Empty;
            this.Country = "";
            this.State = "";
            this.City = "";
            this.Street = "";
            this.PostalCode = "";
            this.Attn = "";
            this.Deleted = false;
        }
        /// <summary>
        /// This saves without adding a revision. The Revision argument is not read.
        /// </summary>
        public void Save(Revision revision) {
            this.SaveObject(false);
            }
        /// <summary>
        /// This saves and asks SaveObject to record a new revision first.
        /// </summary>
        public void Save() {
            this.SaveObject(true);
            }
        /// <summary>
        /// Save the address to the database, optionally creating a new revision.
        /// </summary>
        private void SaveObject(bool AddRevision) {
            // A new Guid is assigned before the existence query, so a new object normally follows
            // the insert path.
            if (AddressID == System.Guid.Empty) {
                //  This is a new address record. 
                this.AddressID = System.Guid.NewGuid();
                } // If this is a new address.

            bool bExists = false;

            //  We're checking the database again, to see if someone else has saved this address before we could get there. If so, we want to mark our revision as an update
            //  instead of an insert.
            lock (typeof(DatabaseLocker)) {
                // Only the key column is selected, because only the presence of the row matters.
                string SQL = $"Select addressid From addresses WHERE addressid = @addressid";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
                    using (SQLiteCommand cmd = new SQLiteCommand(SQL, cn)) {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@addressid", this.AddressID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger)) {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0) {
                                bExists = true;
                                } // If dt has rows
                            }
                        }
                    cn.Close();
                    }
                } // lockguard

            // The lock is released after the check, and UpdateSaved or InsertNew takes it again
            // for the write.
            if (bExists) {
                UpdateSaved(AddRevision);
                }
            else {
                InsertNew(AddRevision);
                }
            } 
        private void UpdateSaved(bool AddRevision) {
            //  This record already exists.  We're going to add a revision because we changed it.
            if (AddRevision) NewRevision();
            lock (typeof(DatabaseLocker)) {
                string _sqlString = $@"UPDATE addresses SET country=@country,state=@state,city=@city,street=@street,postalcode=@postalcode,attn=@attn,deleted=@deleted WHERE addressid=@addressid;";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(_sqlString, cn)) {
                        cmd.Parameters.AddWithValue("@country", this.Country);
                        cmd.Parameters.AddWithValue("@state", this.State);
                        cmd.Parameters.AddWithValue("@city", this.City);
                        cmd.Parameters.AddWithValue("@street", this.Street);
                        cmd.Parameters.AddWithValue("@postalcode", this.PostalCode);
                        cmd.Parameters.AddWithValue("@attn", this.Attn);
                        cmd.Parameters.AddWithValue("@addressid", AddressID);
                        // The bool is stored as an integer 1 or 0, matching the Int64 cast in
                        // Load.
                        long deletedLong = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deletedLong);
                        cmd.ExecuteNonQuery();
                        }
                    cn.Close();
                    }
                // ExistsInDatabase is set and the Update event is raised while the lock is still
                // held.
                this.ExistsInDatabase = true;
                //  Publish an event so that any open objects can reload
                if (this.DBInfo.CREventSource != null) {
                    this.DBInfo.CREventSource.Address_Changed(AddressID, CREventTypeVerb.Update);
                    }
                }
            } 
        /// <summary>
        /// Insert this as an entirely new row.
        /// </summary>
        private void InsertNew(bool AddRevision) {
            // As in UpdateSaved, the revision is requested before the row is written.
            if (AddRevision) NewRevision();
            //  There is no such record in the database. We're adding it.
            lock (typeof(DatabaseLocker)) {
                // The parameters are bound by name, so the order of the AddWithValue calls does
                // not need to match the column list.
                string _sqlString = $@"INSERT INTO addresses (addressid,deleted,country,state,city,street,postalcode,attn) VALUES (@addressid,@deleted,@country,@state,@city,@street,@postalcode,@attn);";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(_sqlString, cn)) {
                        cmd.Parameters.AddWithValue("@country", this.Country);
                        cmd.Parameters.AddWithValue("@state", this.State);
                        cmd.Parameters.AddWithValue("@city", this.City);
                        cmd.Parameters.AddWithValue("@street", this.Street);
                        cmd.Parameters.AddWithValue("@postalcode", this.PostalCode);
                        cmd.Parameters.AddWithValue("@attn", this.Attn);
                        cmd.Parameters.AddWithValue("@addressid", AddressID);
                        long deletedLong = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deletedLong);

                        cmd.ExecuteNonQuery();

                        }
                    cn.Close();
                    }
                // After the insert, the object counts as stored, and the Create verb lets
                // listeners tell a new row from an edited one.
                this.ExistsInDatabase = true;
                //  Publish an event so that any open objects can reload
                if (this.DBInfo.CREventSource != null) {
                    this.DBInfo.CREventSource.Address_Changed(AddressID, CREventTypeVerb.Create);
                    }
                }
            } // If this doesn't exist in the database, enter a new row. 
        /// <summary>
        /// The parameterless form always records a deleted revision.
        /// </summary>
        public void Delete() {
            this.Delete(true);
        }
        public void Delete(bool AddRevision) {

            // NewDeletedRevision runs before the row is flagged, while AddressID still holds the
            // key.
            if (AddRevision) NewDeletedRevision();
            // The key is copied because ClearObject below empties AddressID, and the Destroy event
            // still needs the original id.
            System.Guid AddressIDToDelete = this.AddressID;

            //  This is actually just "marking the record as deleted" so that we can revert to a previous revision if need be.
            lock (typeof(DatabaseLocker)) { 
                // The row is kept and only its deleted column is set to 1. Load therefore still
                // finds it, and Deleted comes back true.
                string _sqlString = $@"Update addresses set deleted = 1 WHERE addressid=@addressid";
                using (SQLiteConnection cn = new SQLiteConnection(this.DBInfo.ConnectionString)) {
                    using (SQLiteCommand cmd = new SQLiteCommand(_sqlString, cn)) {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@addressid", this.AddressID);
                        cmd.ExecuteNonQuery();
                        // ClearObject resets every field, including Deleted, so Deleted is set
                        // again after the lock is released.
                        ClearObject();
                        }
                    cn.Close();
                    }
                }
            // After Delete, the object has an empty AddressID and Deleted = true.
            this.Deleted = true;
            //  Publish an event so that any open objects can reload
            if (this.DBInfo.CREventSource != null) {
                // Unlike the update and insert events, this one is published outside the lock.
                this.DBInfo.CREventSource.Address_Changed(AddressIDToDelete, CREventTypeVerb.Destroy);
                }
        }
        
        #endregion // Methods

        /// <summary>
        /// The Guid key is the row identity, and it is Guid.Empty while an object is new or after
        /// Delete.
        /// </summary>
        public override Guid RowID() {
            return AddressID;
        }
    } // End of Address
}
