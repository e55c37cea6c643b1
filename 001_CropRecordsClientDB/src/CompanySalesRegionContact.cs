/*
 * Maps one row of the companysalesregioncontacts SQLite table, which links a sales region to a
 * contact together with a responsibility text. The constructors set the table and object names,
 * and the ID overload loads the row at once. SaveObject checks whether the row exists and then
 * updates or inserts it, and Delete only flags the row as deleted. Each of these opens its own
 * connection. The public Save and Delete record a local revision first, while Save(Revision) skips
 * that step for data received from the server. Every write ends by raising
 * CompanySalesRegionContact_Changed when DBInfo.CREventSource is set.
 */
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace CropRecordsClientDB
{
    public class CompanySalesRegionContact : BaseRow, ICompanySalesRegionContact
    {
        public Guid CompanySalesRegionContactID { get; set; } = Guid.Empty;
        public Guid CompanySalesRegionID { get; set; } = Guid.Empty;
        public Guid ContactID { get; set; } = Guid.Empty;
        public string Responsibility { get; set; } = "";
        #region Properties/Methods - IBaseRow Derived

        /// <summary>
        /// CompanySalesRegionContactID is this row's key; the region and contact IDs are ordinary
        /// columns.
        /// </summary>
        public override Guid RowID()
        {
            return CompanySalesRegionContactID;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Every field keeps its default. A Save on this object therefore generates a new ID and
        /// inserts a new row.
        /// </summary>
        public CompanySalesRegionContact(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        public CompanySalesRegionContact(DBInfo dbinfo, Guid CompanySalesRegionContactID)
        {
            init();
            this.DBInfo = dbinfo;
            // If no row is found, the fields are blank but the requested ID is kept (see Load).
            Load(CompanySalesRegionContactID);
        }
        private void init()
        {
            TableName = "companysalesregioncontacts";
            ObjectName = "companysalesregioncontact";
        }
        #endregion

        #region Methods  
        /// <summary>
        /// The getter builds a new Contact from DBInfo and ContactID on every read, so edits to a
        /// returned instance are not held here. Assigning null is ignored and keeps the current
        /// ContactID.
        /// </summary>
        public Contact Contact
        {
            get
            {
                return new Contact(this.DBInfo, ContactID);
            }
            set
            {
                if (value != null)
                {
                    ContactID = value.ContactID;
                }
            }
        }
        /// <summary>
        /// Loads the CompanySalesRegionContact.
        /// </summary>
        public bool Reload() { return Load(CompanySalesRegionContactID); }

        /// <summary>
        /// Loads the CompanySalesRegionContact.
        /// </summary>
        public bool Load(Guid CompanySalesRegionContactIDToLoad)
        {
            bool response = false;

            // An empty ID skips the query and falls through to the clear step, so Load(Guid.Empty)
            // returns false with every field blank.
            if (CompanySalesRegionContactIDToLoad != Guid.Empty)
            {
                string sql = "SELECT * FROM companysalesregioncontacts WHERE companysalesregioncontactid=@companysalesregioncontactid";
                // Every database access in this class holds the lock on typeof(DatabaseLocker).
                // These calls are therefore serialized with any other code that locks the same
                // type.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand com = new SQLiteCommand(sql, con))
                        {
                            com.Parameters.AddWithValue("@companysalesregioncontactid", CompanySalesRegionContactIDToLoad);
                            using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(com, TimingLogger))
                            {
                                DataTable table = new DataTable();
                                DataAdapter.Fill(table);
                                if (table != null && table.Rows.Count > 0)
                                {
                                    // Only the first matching row is used.
                                    DataRow r = table.Rows[0];
                                    CompanySalesRegionContactID = CompanySalesRegionContactIDToLoad;
                                    // The Guid columns are parsed from their text form, and a
                                    // value that is not a valid Guid throws FormatException out of
                                    // Load.
                                    CompanySalesRegionID = new Guid(r["companysalesregionid"].ToString());
                                    ContactID = new Guid(r["contactid"].ToString());
                                    Responsibility = r["responsibility"].ToString();
                                    // The integer deleted column comes back as a long, and any
                                    // non-zero value counts as deleted.
                                    long deletedflag = (long)r["deleted"];
                                    Deleted = (deletedflag == 0) ? false : true;
                                    ExistsInDatabase = true;
                                    response = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            if (!response)
            {
                // No row was found matching this id. clear the object.
                ClearObject();
                // Restoring the requested ID after clearing lets the caller fill in fields and
                // Save under that ID. For example, Load(X) on a missing row returns false with ID
                // X and blank fields, and a following Save inserts X.
                CompanySalesRegionContactID = CompanySalesRegionContactIDToLoad;
            }
            return response;
        }

        private void ClearObject()
        {
            CompanySalesRegionContactID = Guid.Empty;
            CompanySalesRegionID = Guid.Empty;
            ContactID = Guid.Empty;
            Responsibility = "";
            Deleted = false;
        }

        /// <summary>
        /// Used for information from server to update the local client
        /// This will not create a revision.  Revision is created by the sending client
        /// </summary>
        /// <param name="revision"></param>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Saves the object.
        /// This will create a revision too.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Saves the companysalesregioncontact to the database
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        private void SaveObject(bool AddRevision)
        {
            // A blank ID is replaced with a fresh Guid before the existence check, so a new object
            // finds no row and is inserted.
            if (CompanySalesRegionContactID == Guid.Empty) { CompanySalesRegionContactID = Guid.NewGuid(); }

            // Determine if Insert or Update
            bool InsertRequired = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select companysalesregioncontactid From companysalesregioncontacts WHERE companysalesregioncontactid = @companysalesregioncontactid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand com = new SQLiteCommand(sql, con))
                    {
                        con.Open();
                        com.Parameters.AddWithValue("@companysalesregioncontactid", CompanySalesRegionContactID);
                        using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(com, TimingLogger))
                        {
                            DataTable table = new DataTable();
                            DataAdapter.Fill(table);
                            if (table != null && table.Rows.Count > 0)
                            {
                                // A found row sets InsertRequired, which sends the save to
                                // UpdateSaved; when no row is found, the save goes to InsertNew.
                                InsertRequired = true;
                            }
                        }
                    }
                    con.Close();
                }
            }
            if (InsertRequired) { UpdateSaved(AddRevision); } else { InsertNew(AddRevision); }
        }
        /// <summary>
        /// Updates an existing CompanySalesRegionContact row in the database
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written, and only when AddRevision is
            // true.
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string updateSQL = "UPDATE companysalesregioncontacts SET companysalesregionid=@companysalesregionid,contactid=@contactid,responsibility=@responsibility,deleted=@deleted WHERE companysalesregioncontactid=@companysalesregioncontactid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand com = new SQLiteCommand(updateSQL, conn))
                    {
                        com.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionID);
                        com.Parameters.AddWithValue("@contactid", ContactID);
                        com.Parameters.AddWithValue("@responsibility", Responsibility);
                        com.Parameters.AddWithValue("@companysalesregioncontactid", CompanySalesRegionContactID);
                        // Deleted is stored as 1 or 0, matching the non-zero test in Load.
                        long deletedflag = (Deleted == true) ? 1 : 0;
                        com.Parameters.AddWithValue("@deleted", deletedflag);
                        com.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            // This event is raised while the lock is still held, so its handlers run inside the
            // lock.
            DBInfo.CREventSource?.CompanySalesRegionContact_Changed(CompanySalesRegionContactID, CompanySalesRegionID, ContactID, CropRecordsClientDB.CREventTypeVerb.Update);
        }
        }

        /// <summary>
        /// Inserts the CompanySalesRegionContact into the table.
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        private void InsertNew(bool AddRevision)
        {
            // As in UpdateSaved, the revision is recorded before the INSERT runs.
            if (AddRevision) { NewRevision(); }
            // Insert the row.

            string insertSQL = "INSERT INTO companysalesregioncontacts (companysalesregioncontactid,deleted,companysalesregionid,contactid,responsibility) VALUES (@companysalesregioncontactid,@deleted,@companysalesregionid,@contactid,@responsibility);";
            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand com = new SQLiteCommand(insertSQL, conn))
                    {
                        com.Parameters.AddWithValue("@companysalesregionid", CompanySalesRegionID);
                        com.Parameters.AddWithValue("@contactid", ContactID);
                        com.Parameters.AddWithValue("@responsibility", Responsibility);
                        com.Parameters.AddWithValue("@companysalesregioncontactid", CompanySalesRegionContactID);
                        long deletedflag = (Deleted == true) ? 1 : 0;
                        com.Parameters.AddWithValue("@deleted", deletedflag);
                        com.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            // The Create event is also raised inside the lock, after ExistsInDatabase is set.
            DBInfo.CREventSource?.CompanySalesRegionContact_Changed(CompanySalesRegionContactID, CompanySalesRegionID, ContactID, CropRecordsClientDB.CREventTypeVerb.Create);
        }
        }

        /// <summary>
        /// Soft-deletes the row and records a deletion revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Deletes the CompanySalesRegionContact row
        /// </summary>
        /// <param name="AddRevision">If true, this object will add a revision after saving changes.</param>
        public void Delete(bool AddRevision)
        {
            // NewDeletedRevision runs while the fields still hold the row's values, before
            // ClearObject empties them.
            if (AddRevision) { NewDeletedRevision(); }
            // The IDs are cached because ClearObject, called inside the lock, empties them before
            // the Destroy event is raised.
            Guid cachedCompanySalesRegionContactID = CompanySalesRegionContactID;
            Guid cachedCompanySalesRegionID = CompanySalesRegionID;
            Guid cachedContactID = ContactID;
            lock (typeof(DatabaseLocker))
            {
                // The row is kept and only flagged deleted=1. A later Load still finds it and
                // reports Deleted as true.
                string sql = "Update companysalesregioncontacts set deleted = 1 WHERE companysalesregioncontactid=@companysalesregioncontactid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand com = new SQLiteCommand(sql, con))
                    {
                        con.Open();
                        com.Parameters.AddWithValue("@companysalesregioncontactid", CompanySalesRegionContactID);
                        com.ExecuteNonQuery();
                        // After this the object's ID is Guid.Empty, so a later Save would generate
                        // a new ID and insert a separate row.
                        ClearObject();
                    }
                    con.Close();
                }
            }
            // This is set after ClearObject, which resets Deleted to false.
            Deleted = true;
            DBInfo.CREventSource?.CompanySalesRegionContact_Changed(cachedCompanySalesRegionContactID, cachedCompanySalesRegionID, cachedContactID, CropRecordsClientDB.CREventTypeVerb.Destroy);
        }
        #endregion
    }
}
