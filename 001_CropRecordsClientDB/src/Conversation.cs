/*
 * Maps one row of the SQLite conversations table to an in-memory object and back, using a fresh
 * connection for each operation. Load reads a row by ID through LoadFromDataRow and resets the
 * object with Clear when nothing matches. Save first checks whether the ID exists, then hands off
 * to UpdateSaved or InsertNew, and Delete removes the row and clears the object. Every database
 * step runs inside a lock on the DatabaseLocker type, the same lock ConversationPost uses. After a
 * write or delete, the change is reported through UserDBInfo.CREventSource when one is set,
 * outside the lock.
 */
namespace CropRecordsClientDB
{
    using global::CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using System;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Implements the messaging conversation contract over the local database; UserDBInfo supplies
    /// both the connection string and the optional event source used by every method.
    /// </summary>
    public class Conversation : CropRecordsPCL.Models.Messaging.IConversation
    {
        #region Constructor(s)
        /// <summary>
        /// Creates an unsaved conversation: ConversationID starts as a new Guid and
        /// ExistsInDatabase is false, so the first Save finds no row and inserts.
        /// </summary>
        public Conversation(DBInfo dbinfo)
        {
            this.UserDBInfo = dbinfo;
        }

        /// <summary>
        /// Loads at once. If no row matches, Load clears the object and ConversationID ends up as
        /// Guid.Empty, so a later Save assigns a fresh ID and inserts a new row rather than one
        /// with the requested ID.
        /// </summary>
        public Conversation(DBInfo dbinfo, Guid conversationID)
        {
            this.UserDBInfo = dbinfo;
            Load(conversationID);
        }
        #endregion


        #region Properties
        public DBInfo UserDBInfo { get; }

        public bool ExistsInDatabase { get; set; } = false;
        /// <summary>
        /// Starts as a new Guid rather than empty, so a newly created object has a usable key
        /// before its first Save.
        /// </summary>
        public Guid ConversationID { get; set; } = Guid.NewGuid();
        public long DateChangedTicks { get; set; } = default;
        public bool Deleted { get; set; } = default;
        public string Description { get; set; } = "";
        public long DateCreatedTicks { get; set; } = default;
        public bool Archived { get; set; } = default;
        public bool Locked { get; set; } = default;
        public string ConversationType { get; set; } = "";
        public bool Channel { get; set; } = default;
        /// <summary>
        /// Set only by LoadFromDataRow and Clear. UpdateSaved does not write postticks, so after
        /// the insert, saving this object leaves the stored value as it is.
        /// </summary>
        public long PostTicks { get; private set; } = default;
        public bool UnreadPosts { get; set; } = default;
        #endregion

        #region Methods

        /// <summary>
        /// Re-reads by the current ID. After a failed load that ID is Guid.Empty, so Reload then
        /// returns false without querying.
        /// </summary>
        public bool Reload()
        {
            return Load(ConversationID);
        }

        public bool Load(Guid IDToLoad)
        {
            ConversationID = IDToLoad;
            this.ExistsInDatabase = false;

            bool ret_val = false;

            // An empty ID skips the query; ret_val stays false and Clear runs below.
            if (ConversationID != Guid.Empty)
            {
                // The lock spans opening through closing the connection, so other code locking on
                // the DatabaseLocker type waits until this read finishes.
                lock (typeof(DatabaseLocker))
                {
                    string sqlcmd = "SELECT * FROM conversations WHERE conversationid=@conversationid";

                    using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                        {
                            command.Parameters.AddWithValue("@conversationid", IDToLoad);
                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, null))
                            {
                                DataTable table = new DataTable();

                                adapter.Fill(table);
                                // Only the first row is read, even if several rows match.
                                if (table != null && table.Rows.Count > 0)
                                {
                                    this.ExistsInDatabase = true;
                                    DataRow dr1 = table.Rows[0];
                                    ret_val = this.LoadFromDataRow(dr1);
                                }
                            }
                        }

                        connection.Close();
                    }
                }
            }

            // Any miss resets every field, including ConversationID to Guid.Empty, so no stale
            // values from an earlier load remain.
            if (ret_val == false)
            {
                Clear();
            }

            return ret_val;
        }

        /// <summary>
        /// Each cast unboxes the column directly, so a column holding DBNull or a type other than
        /// Guid or long throws InvalidCastException. Integer flags map 0 to false and any other
        /// value to true; for example, 2 becomes true. Text columns go through ToString, which
        /// turns DBNull into an empty string. It can also be called directly with a row from
        /// another query, and it then marks the object as existing in the database.
        /// </summary>
        public bool LoadFromDataRow(System.Data.DataRow dr1)
        {
            this.ConversationID = (Guid)dr1["conversationid"];
            this.DateChangedTicks = (long)dr1["datechangedticks"];
            long tempLong1 = (long)dr1["deleted"];
            this.Deleted = tempLong1 == 0 ? false : true;

            this.Description = dr1["description"].ToString();
            this.DateCreatedTicks = (long)dr1["datecreatedticks"];
            long tempLong2 = (long)dr1["archived"];
            this.Archived = tempLong2 == 0 ? false : true;
            long tempLong3 = (long)dr1["locked"];
            this.Locked = tempLong3 == 0 ? false : true;
            this.ConversationType = dr1["conversationtype"].ToString();
            this.PostTicks = (long)dr1["postticks"];
            long tempLong4 = (long)dr1["unreadposts"];
            this.UnreadPosts = tempLong4 == 0 ? false : true;

            // Finish up
            bool ret_val = true;

            this.ExistsInDatabase = true;

            return ret_val;
        }

        /// <summary>
        /// Used after a failed load and after Delete. Unlike the property initialiser, it sets the
        /// ID to Guid.Empty rather than a new Guid.
        /// </summary>
        private void Clear()
        {
            this.ConversationID = Guid.Empty;
            this.DateChangedTicks = 0;
            this.Deleted = false;
            this.Description = "";
            this.DateCreatedTicks = 0;
            this.Archived = false;
            this.Locked = false;
            this.ConversationType = "";
            this.ExistsInDatabase = false;
            this.PostTicks = 0;
            this.UnreadPosts = false;
        }

        public void Save()
        {
            // An object cleared by a failed Load or by Delete gets a new ID here, so saving it
            // creates a new row.
            if (ConversationID == Guid.Empty)
            {
                ConversationID = Guid.NewGuid();
            }

            bool update_saved = false;
            // This lock covers only the existence check; UpdateSaved or InsertNew takes the lock
            // again for the write.
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "SELECT conversationid FROM conversations WHERE conversationid=@conversationid";

                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@conversationid", this.ConversationID);

                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, null))
                        {
                            DataTable table = new DataTable();

                            adapter.Fill(table);
                            // Any matching row selects the UPDATE path; no match selects INSERT.
                            if (table != null && table.Rows.Count > 0)
                            {
                                update_saved = true;
                            }
                        }

                    }

                    connection.Close();
                }
            }

            if (update_saved == true)
            {
                UpdateSaved();
            }
            else
            {
                InsertNew();
            }
        }

        private void UpdateSaved()
        {
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "";

                // postticks is not in this SET list, so an update keeps the stored value;
                // conversationid appears only in the WHERE clause.
                sqlcmd = "" +
                "UPDATE conversations SET " +
                "datechangedticks=@datechangedticks " +
                ",deleted=@deleted" +
                ",description=@description" +
                ",datecreatedticks=@datecreatedticks " +
                ",archived=@archived" +
                ",locked=@locked" +
                ",conversationtype=@conversationtype" +
                ",unreadposts=@unreadposts " +
                "WHERE conversationid=@conversationid";

                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        // Parameters are bound by name, so the order of these calls need not
                        // follow the column order in the statement.
                        command.Parameters.AddWithValue("@datechangedticks", this.DateChangedTicks);
                        // Flags are written as 1 or 0, matching the zero test in LoadFromDataRow.
                        long tempLong1 = this.Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", tempLong1);

                        command.Parameters.AddWithValue("@description", this.Description);
                        command.Parameters.AddWithValue("@datecreatedticks", this.DateCreatedTicks);
                        long tempLong2 = this.Archived == true ? 1 : 0;
                        command.Parameters.AddWithValue("@archived", tempLong2);
                        long tempLong3 = this.Locked == true ? 1 : 0;
                        command.Parameters.AddWithValue("@locked", tempLong3);
                        command.Parameters.AddWithValue("@conversationtype", this.ConversationType);
                        command.Parameters.AddWithValue("@conversationid", this.ConversationID);
                        long tempLong4 = this.UnreadPosts == true ? 1 : 0;
                        command.Parameters.AddWithValue("@unreadposts", tempLong4);

                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }

                this.ExistsInDatabase = true;
            }


            // Raised after the lock is released and only if an event source is set; otherwise the
            // save raises no event.
            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.Conversation_Changed(ConversationID, Description, CREventTypeVerb.Update);
            }
        }

        private void InsertNew()
        {
            // Unlike the UPDATE, this statement writes conversationid and postticks, so this is
            // the only place PostTicks reaches the database.
            string sqlcmd = "" +
    "INSERT INTO conversations(" +
    "conversationid" +
    ",datechangedticks" +
    ",deleted" +
    ",description" +
    ",datecreatedticks" +
    ",archived" +
    ",locked" +
    ",conversationtype" +
    ",postticks" +
    ",unreadposts" +
    ") VALUES(" +
    "@conversationid" +
    ",@datechangedticks" +
    ",@deleted" +
    ",@description" +
    ",@datecreatedticks" +
    ",@archived" +
    ",@locked" +
    ",@conversationtype" +
    ",@postticks" +
    ",@unreadposts" +
    ")";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        command.Parameters.AddWithValue("@datechangedticks", this.DateChangedTicks);
                        long tempLong1 = this.Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", tempLong1);

                        command.Parameters.AddWithValue("@description", this.Description);
                        command.Parameters.AddWithValue("@datecreatedticks", this.DateCreatedTicks);
                        long tempLong2 = this.Archived == true ? 1 : 0;
                        command.Parameters.AddWithValue("@archived", tempLong2);
                        long tempLong3 = this.Locked == true ? 1 : 0;
                        command.Parameters.AddWithValue("@locked", tempLong3);
                        command.Parameters.AddWithValue("@conversationtype", this.ConversationType);
                        command.Parameters.AddWithValue("@conversationid", this.ConversationID);
                        command.Parameters.AddWithValue("@postticks", this.PostTicks);
                        long tempLong4 = this.UnreadPosts == true ? 1 : 0;
                        command.Parameters.AddWithValue("@unreadposts", tempLong4);

                        command.ExecuteNonQuery();

                    }

                    connection.Close();

                }

                // Reached only if ExecuteNonQuery did not throw; an exception skips both this flag
                // and the Create event.
                this.ExistsInDatabase = true;
            }

            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.Conversation_Changed(ConversationID, Description, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// The ID and Description are captured first because Clear, inside the lock, blanks them,
        /// and the Destroy event needs the original values.
        /// </summary>
        public void Delete()
        {
            Guid pk = ConversationID;
            string cn = Description;

            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "DELETE FROM conversations WHERE conversationid=@conversationid";

                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        connection.Open();

                        command.Parameters.AddWithValue("@conversationid", ConversationID);

                        // A missing row deletes nothing, but the object is still cleared and the
                        // Destroy event is still raised.
                        command.ExecuteNonQuery();

                        Clear();
                    }

                    connection.Close();
                }
            }

            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.Conversation_Changed(pk, cn, CREventTypeVerb.Destroy);
            }
        }

        #endregion
    }
}
