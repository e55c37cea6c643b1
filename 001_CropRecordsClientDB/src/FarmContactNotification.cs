/*
 * Maps one row of the farmcontactnotifications SQLite table to an object that can be loaded, saved
 * as an insert or an update, and soft-deleted. Load fills the properties from the row found by ID
 * and clears them when no row is found. Save gives the object a fresh Guid if it has none, then
 * checks whether that ID exists to choose between UpdateSaved and InsertNew. Booleans are stored
 * as 0/1 integers and the notification date as ticks. Every database step here takes the same lock
 * on the DatabaseLocker type and opens its own connection.
 */
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One notification row. DBInfo must be set before any Load, Save or Delete, because each of
    /// them opens a connection from DBInfo.ConnectionString; both constructors set it.
    /// </summary>
    public class FarmContactNotification : BaseRow, CropRecordsPCL.Models.IFarmContactNotification
    {
        /// <summary>
        /// Identifies the row to the base class by its notification ID. This is Guid.Empty until a
        /// row is loaded or the object is first saved.
        /// </summary>
        public override Guid RowID()
        {
            return FarmContactNotificationID;
        }

        /// <summary>
        /// Each read builds a new FarmContact from DBInfo and the current FarmContactID, so this
        /// object does not keep a returned contact. Setting null leaves FarmContactID unchanged.
        /// </summary>
        public FarmContact FarmContact
        {
            get 
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
            set
            {
                if (value != null) { FarmContactID = value.FarmContactID; }
            }
        }

        public Guid FarmContactNotificationID { get; set; } = Guid.Empty;
        
        public Guid FarmContactID { get; set; } = Guid.Empty;
        
        public bool Viewed { get; set; }

        public string Description { get; set; } = "";

        public string NotificationType { get; set; } = "";

        /// <summary>
        /// Stored in and read from the table's rowid column, not a column named after the property.
        /// </summary>
        public Guid RefRowID { get; set; } = Guid.Empty;

        public DateTime NotificationDate
        {
            get
            {
                return _NotificationDate;
            }
            set
            {
                _NotificationDate = value;
            }
        }
        /// <summary>
        /// UpdateSaved and InsertNew read this backing field directly and store its Ticks. It
        /// defaults to the UTC time at construction.
        /// </summary>
        private DateTime _NotificationDate = DateTime.UtcNow;

        public string NotificationPriority { get; set; } = "";

        public Guid EditedByFarmContactID { get; set; } = Guid.Empty;

        /// <summary>
        /// Creates an empty, unsaved notification. init runs first, so the table and object names
        /// are set before DBInfo.
        /// </summary>
        public FarmContactNotification(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Creates the object and loads it at once. If the ID is empty or no row matches, the
        /// object is left cleared with an empty ID.
        /// </summary>
        public FarmContactNotification(DBInfo dbinfo, Guid FarmContactNotificationID)
        {
            init();
            DBInfo = dbinfo;
            Load(FarmContactNotificationID);
        }

        /// <summary>
        /// Sets the names the base class uses; both constructors call this before anything else.
        /// </summary>
        private void init()
        {
            TableName = "farmcontactnotifications";
            ObjectName = "farmcontactnotification";
        }

        /// <summary>
        /// Returns true only when a row with this ID is found. On an empty ID or no match, Clear
        /// resets every field, including the ID just assigned, and ExistsInDatabase becomes false.
        /// </summary>
        public bool Load(Guid FarmContactNotificationIDToLoad)
        {
            FarmContactNotificationID = FarmContactNotificationIDToLoad;

            bool success = false;

            if (FarmContactNotificationIDToLoad != Guid.Empty)
            {
                // Every database method in this class locks the DatabaseLocker type object, so
                // their reads and writes never overlap one another.
                lock (typeof(DatabaseLocker))
                {
                    string commandText = "SELECT * FROM farmcontactnotifications WHERE farmcontactnotificationid=@farmcontactnotificationid";

                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand select = new SQLiteCommand(commandText, connection))
                        {
                            select.Parameters.AddWithValue("@farmcontactnotificationid", FarmContactNotificationIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(select, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                // Only the first matching row is read.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    FarmContactID = (Guid)dr["farmcontactid"];

                                    // viewed and deleted are integer columns, and any non-zero
                                    // value reads as true: 1 becomes true and 0 becomes false.
                                    long lViewed = (long)dr["viewed"];
                                    Viewed = (lViewed != 0);
                                    Description = dr["description"].ToString();
                                    NotificationType = dr["notificationtype"].ToString();
                                    RefRowID = (Guid)dr["rowid"];
                                    // The column holds DateTime ticks, and the result is marked as
                                    // UTC, matching the Ticks written by UpdateSaved and
                                    // InsertNew.
                                    NotificationDate = new DateTime((long)dr["notificationdate"], DateTimeKind.Utc);
                                    NotificationPriority = dr["notificationpriority"].ToString();
                                    long ldeleted = (long)dr["deleted"];
                                    Deleted = (ldeleted != 0);
                                    EditedByFarmContactID = (Guid)dr["editedbyfarmcontactid"];
                                    
                                    success = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }

            if (success == false) { Clear(); }
            return success;
        }

        /// <summary>
        /// Restores the defaults a new object has, with the date reset to the current UTC time and
        /// ExistsInDatabase set to false.
        /// </summary>
        private void Clear()
        {
            FarmContactNotificationID = Guid.Empty;
            FarmContactID = Guid.Empty;
            Viewed = false;
            Description = "";
            NotificationType = "";
            RefRowID = Guid.Empty;
            NotificationDate = DateTime.UtcNow;
            NotificationPriority = "";
            EditedByFarmContactID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Writes without creating a new revision; the sync factory uses this form after building
        /// its own database revision.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and records a new revision through NewRevision before the insert or
        /// update.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Chooses insert or update by asking the table whether the ID already exists. An empty ID
        /// first gets a new Guid, so a new object always saves as an insert.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (FarmContactNotificationID == Guid.Empty)
            {
                FarmContactNotificationID = Guid.NewGuid();
            }

            bool exists = false;

            lock (typeof(DatabaseLocker))
            {
                string commandText = "Select farmcontactnotificationid From farmcontactnotifications WHERE farmcontactnotificationid=@farmcontactnotificationid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand select = new SQLiteCommand(commandText, connection))
                    {
                        connection.Open();

                        select.Parameters.AddWithValue("@farmcontactnotificationid", FarmContactNotificationID);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(select, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                exists = true;
                            }
                        }
                    }

                    connection.Close();
                }
            }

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
        /// Overwrites every column except the key in the row matching FarmContactNotificationID. If
        /// a revision is requested, it is recorded before the write.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) 
            { 
                NewRevision(); 
            }

            lock (typeof(DatabaseLocker))
            {
                string commandText = "UPDATE farmcontactnotifications SET farmcontactid=@farmcontactid,viewed=@viewed,description=@description,notificationtype=@notificationtype,rowid=@rowid,notificationdate=@notificationdate,notificationpriority=@notificationpriority,editedbyfarmcontactid=@editedbyfarmcontactid,deleted=@deleted  WHERE farmcontactnotificationid=@farmcontactnotificationid;";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand update = new SQLiteCommand(commandText, connection))
                    {
                        update.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        // Viewed true is stored as 1 and false as 0. Deleted below uses the same
                        // conversion, and Load reverses it.
                        long lViewed = 0; if (Viewed != false) { lViewed = 1; }
                        update.Parameters.AddWithValue("@viewed", lViewed);
                        update.Parameters.AddWithValue("@description", Description);
                        update.Parameters.AddWithValue("@notificationtype", NotificationType);
                        update.Parameters.AddWithValue("@rowid", RefRowID);
                        // Stores the raw ticks of the backing field with no conversion; Load
                        // labels the value UTC when it reads it back.
                        update.Parameters.AddWithValue("@notificationdate", _NotificationDate.Ticks);
                        update.Parameters.AddWithValue("@notificationpriority", NotificationPriority);
                        update.Parameters.AddWithValue("@farmcontactnotificationid", FarmContactNotificationID);
                        update.Parameters.AddWithValue("@editedbyfarmcontactid", EditedByFarmContactID);
                        long ldeleted = 0; if (Deleted != false) { ldeleted = 1; }
                        update.Parameters.AddWithValue("@deleted", ldeleted);

                        update.ExecuteNonQuery();   // withdata
                    }

                    connection.Close();
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Inserts all ten columns as a new row, then marks the object as existing in the database.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) 
            { 
                NewRevision(); 
            }

            DateTime now = DateTime.Now.ToUniversalTime();

            lock (typeof(DatabaseLocker))
            {
                string commandText = "INSERT INTO farmcontactnotifications (farmcontactnotificationid,farmcontactid,viewed,description,notificationtype,rowid,notificationdate,notificationpriority,editedbyfarmcontactid,deleted) VALUES (@farmcontactnotificationid,@farmcontactid,@viewed,@description,@notificationtype,@rowid,@notificationdate,@notificationpriority,@editedbyfarmcontactid,@deleted);";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand insert = new SQLiteCommand(commandText, connection))
                    {
                        insert.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        long lViewed = 0; if (Viewed != false) { lViewed = 1; }
                        insert.Parameters.AddWithValue("@viewed", lViewed);
                        insert.Parameters.AddWithValue("@description", Description);
                        insert.Parameters.AddWithValue("@notificationtype", NotificationType);
                        insert.Parameters.AddWithValue("@rowid", RefRowID);
                        insert.Parameters.AddWithValue("@notificationdate", _NotificationDate.Ticks);
                        insert.Parameters.AddWithValue("@notificationpriority", NotificationPriority);
                        insert.Parameters.AddWithValue("@farmcontactnotificationid", FarmContactNotificationID);
                        insert.Parameters.AddWithValue("@editedbyfarmcontactid", EditedByFarmContactID);
                        long ldeleted = 0; if (Deleted != false) { ldeleted = 1; }
                        insert.Parameters.AddWithValue("@deleted", ldeleted);

                        insert.ExecuteNonQuery();   // withdata
                    }

                    connection.Close();
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Marks the row deleted instead of removing it, so Load still finds it with Deleted true.
        /// Pass false to skip NewDeletedRevision.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) 
            {
                NewDeletedRevision(); 
            }

            DateTime now = DateTime.Now.ToUniversalTime();

            lock (typeof(DatabaseLocker))
            {
                string commandText = "UPDATE farmcontactnotifications SET deleted=1 WHERE farmcontactnotificationid=@farmcontactnotificationid";

                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand delete = new SQLiteCommand(commandText, connection))
                    {
                        connection.Open();
                     
                        delete.Parameters.AddWithValue("@farmcontactnotificationid", FarmContactNotificationID);
                        delete.ExecuteNonQuery();

                        // Clear empties every in-memory field, including the ID, after the update
                        // runs. A later Save on this object therefore gets a new Guid and inserts
                        // a new row.
                        Clear();
                    }

                    connection.Close();
                }
            }

            // Set after Clear, so the object reports itself deleted even though its other fields
            // are reset.
            Deleted = true;
        }
    }
}
