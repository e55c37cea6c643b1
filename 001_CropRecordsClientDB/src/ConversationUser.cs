/*
 * Maps one row of the conversationusers table to an object, keyed by conversation ID and contact
 * ID, and also carries a user ID and full name. Load queries under the DatabaseLocker lock and
 * copies the first match through LoadFromDataRow, and clears the fields on a miss. Save writes the
 * row with INSERT OR REPLACE and Delete removes it, and each one reports to UserDBInfo's event
 * source when one is set. Each call opens and closes its own connection.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models.Messaging;

namespace CropRecordsClientDB
{
    public class ConversationUser : IConversationUser
    {
        public DBInfo UserDBInfo { get; }

        public bool ExistsInDatabase { get; set; } = false;

        /// <summary>
        /// Starts as a random GUID, so a new object passes Save's empty-ID check.
        /// </summary>
        public Guid ConversationID { get; set; } = Guid.NewGuid();
        public Guid UserID { get; set; } = Guid.Empty;   // should be the same as the ContactID
        public Guid ContactID { get; set; } = Guid.Empty;  // same as UserID
        public string FullName { get; set; } = ""; // Full name of the user

        public bool Deleted { get; set; } = false;
        public long DateChangedTicks { get; set; } = 0;
        public bool Unsent { get; set; } = false;


        /// <summary>
        /// I think this is only used for creating new rows.
        /// </summary>
        /// <param name="dbinfo"></param>
        public ConversationUser(DBInfo dbinfo)
        {
            this.UserDBInfo = dbinfo;
        }

        // This is the constructor that is normally used to rerieve a row based on an id.
        public ConversationUser(DBInfo dbinfo, Guid conversationID, Guid contactID)
        {
            this.UserDBInfo = dbinfo;
            Load(conversationID, contactID);
        }

        public bool Reload()
        {
            // Only ConversationID and ContactID form the lookup key, and UserID plays no part in
            // it.
            return Load(ConversationID, ContactID);
        }

        public bool Load(Guid conversationID, Guid contactID)
        {
            ConversationID = conversationID;
            ContactID = contactID;

            ExistsInDatabase = false;

            bool result = false;
            // An empty conversation ID skips the query and leads straight to Clear.
            if (conversationID != Guid.Empty)
            {
                // Locks on the same DatabaseLocker type as the other row classes and repositories,
                // so their database calls run one at a time.
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM conversationusers WHERE conversationid=@conversationid AND contactid=@contactid";
                    using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.Parameters.AddWithValue("@conversationid", conversationID);
                            cmd.Parameters.AddWithValue("@contactid", contactID);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                            {
                                System.Data.DataTable dt = new System.Data.DataTable();
                                da.Fill(dt);
                                // If several rows match, only the first is used.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    ExistsInDatabase = true;
                                    System.Data.DataRow dr1 = dt.Rows[0];
                                    result = LoadFromDataRow(dr1);
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            if (result == false)
            {
                // Clear gives ConversationID a new GUID and empties both user and contact IDs.
                Clear();
            }
            return result;
        }



        public bool LoadFromDataRow(System.Data.DataRow dr1)
        {
            // Direct casts throw InvalidCastException on NULL or mismatched column types. deleted
            // and unsent read as true for any nonzero value.
            this.ConversationID = (Guid)dr1["conversationid"];
            this.UserID = (Guid)dr1["userid"];
            this.ContactID = (Guid)dr1["contactid"];

            this.FullName = dr1["fullname"].ToString();

            this.DateChangedTicks = (long)dr1["datechangedticks"];

            var deleted = (Int64)dr1["deleted"];
            this.Deleted = deleted != 0;

            var unsent = (Int64)dr1["unsent"];
            this.Unsent = unsent != 0;

            bool result = true;
            ExistsInDatabase = true;

            return result;
        }

        private void Clear()
        {
            ConversationID = Guid.NewGuid();
            UserID = Guid.Empty;
            ContactID = Guid.Empty;
            FullName = "";
            Deleted = false;
            DateChangedTicks = 0;
            Unsent = false;
        }



        public void Save()
        {
            // An empty conversation ID means nothing is written and no event is raised.
            if (this.ConversationID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    // userid and contactid are written as two separate columns, and nothing here
                    // keeps them equal. If the row conflicts with a uniqueness constraint, SQLite
                    // replaces the existing row.
                    string query = "INSERT OR REPLACE INTO conversationusers(conversationid,userid,contactid," +
                        "fullname,deleted,datechangedticks,unsent) VALUES(@conversationid,@userid,@contactid,@fullname,@deleted,@datechangedticks,@unsent)";

                    using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.Parameters.AddWithValue("@conversationid", this.ConversationID);
                            cmd.Parameters.AddWithValue("@userid", this.UserID);
                            cmd.Parameters.AddWithValue("@contactid", this.ContactID);
                            cmd.Parameters.AddWithValue("@fullname", this.FullName);

                            Int64 deleted = 0;
                            // Writes booleans as 1 or 0 to match the integer columns read by
                            // LoadFromDataRow.
                            if (this.Deleted == true) { deleted = 1; }
                            cmd.Parameters.AddWithValue("@deleted", deleted);

                            cmd.Parameters.AddWithValue("@datechangedticks", this.DateChangedTicks);

                            Int64 unsent = 0;
                            if (this.Unsent == true) { unsent = 1; }
                            cmd.Parameters.AddWithValue("@unsent", unsent);

                            cmd.ExecuteNonQuery();
                        }
                        connection.Close();
                    }
                    ExistsInDatabase = true;
                }
                // Raised after the lock is released, with both IDs, the deleted flag and the full
                // name, but not Unsent.
                if (this.UserDBInfo.CREventSource != null)
                {
                    UserDBInfo.CREventSource.ConversationUser_Changed(this.ConversationID, this.UserID, this.ContactID, this.Deleted, this.FullName, CREventTypeVerb.Update);
                }
            }
        }

        public void Delete()
        {
            // These are snapshots, because Clear inside the lock resets the fields and the event
            // still has to name the removed row.
            Guid conversationid = ConversationID;
            Guid userid = UserID;
            Guid contactid = ContactID;
            bool deleted = this.Deleted;
            string fullname = this.FullName;
            lock (typeof(DatabaseLocker))
            {
                string query = "DELETE FROM conversationusers WHERE conversationid=@conversationid and contactid=@contactid";
                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        connection.Open();
                        // Deletes by the current conversation and contact IDs. UserID is not part
                        // of the match.
                        cmd.Parameters.AddWithValue("@conversationid", this.ConversationID);
                        cmd.Parameters.AddWithValue("@contactid", this.ContactID);
                        cmd.ExecuteNonQuery();
                        Clear();
                    }
                    connection.Close();
                }
            }
            if (this.UserDBInfo.CREventSource != null)
            {
                // Passes the snapshot values taken before Clear, so handlers see the removed row's
                // IDs and name.
                UserDBInfo.CREventSource.ConversationUser_Changed(conversationid, userid, contactid, deleted, fullname, CREventTypeVerb.Update);
            }
        }

    }
}
