/*
 * Maps one row of the conversationtags table to an object, keyed by conversation ID, row ID and
 * row type. Load queries that key under the shared DatabaseLocker lock and copies the first
 * matching row through LoadFromDataRow. When no row is read, Clear resets the fields. Save writes
 * the whole row with INSERT OR REPLACE and Delete removes it, and each one reports the change to
 * UserDBInfo's event source when one is set. Every call opens and closes its own SQLite
 * connection, so no connection is held between calls.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models.Messaging;


namespace CropRecordsClientDB
{
    public class ConversationTag : IConversationTag
    {
        public DBInfo UserDBInfo { get; }
        /// <summary>
        /// Load sets this to false before querying, so a miss never keeps an earlier true.
        /// </summary>
        public bool ExistsInDatabase { get; set; } = false;

        /// <summary>
        /// A new object starts with a random conversation ID, so Save on it passes the empty-ID
        /// check and writes a row.
        /// </summary>
        public Guid ConversationID { get; set; } = Guid.NewGuid();
        public Guid RowID { get; set; } = Guid.Empty;
        public string RowType { get; set; } = "";
        public string Description { get; set; } = "";

        public bool Deleted { get; set; } = false;
        public long DateChangedTicks { get; set; } = 0;
        public bool Unsent { get; set; } = false;



        /// <summary>
        /// I think this is only used for creating new rows.
        /// </summary>
        /// <param name="dbinfo"></param>
        public ConversationTag(DBInfo dbinfo)
        {
            // Only stores the connection info and runs no query, so every field keeps its default
            // until it is assigned or Load runs.
            this.UserDBInfo = dbinfo;
        }


        // This is the constructor that is normally used to rerieve a row based on an id
        public ConversationTag(DBInfo dbinfo, Guid conversationID, Guid rowID, string rowType)
        {
            this.UserDBInfo = dbinfo;
            // Loading happens in the constructor, so a missing row gives an object with
            // ExistsInDatabase false and cleared fields rather than null.
            Load(conversationID, rowID, rowType);
        }

        public bool Reload()
        {
            // Re-reads using the current key properties. After a failed load, Clear has given
            // ConversationID a new GUID and emptied RowID and RowType, so Reload looks up that new
            // key.
            return Load(ConversationID, RowID, RowType);
        }

        public bool Load(Guid conversationID, Guid rowID, string rowType)
        {
            ConversationID = conversationID;
            RowID = rowID;
            RowType = rowType;

            ExistsInDatabase = false;

            bool result = false;
            // An empty conversation ID skips the query, leaving result false so the fields are
            // cleared below.
            if (conversationID != Guid.Empty)
            {
                // Locks on the DatabaseLocker type, the same object that Save, Delete and the
                // repositories lock on, so their database work runs one call at a time.
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM conversationtags WHERE conversationid=@conversationid AND rowid=@rowid AND rowtype=@rowtype";
                    using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.Parameters.AddWithValue("@conversationid", conversationID);
                            cmd.Parameters.AddWithValue("@rowid", rowID);
                            cmd.Parameters.AddWithValue("@rowtype", rowType);
                            
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd))
                            {
                                System.Data.DataTable dt = new System.Data.DataTable();
                                da.Fill(dt);
                                // If more than one row matches the key, only the first is used.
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
                // Clear sets ConversationID to a new GUID rather than Guid.Empty, so the object
                // can still be saved as a new row.
                Clear();
            }
            return result;
        }


        public bool LoadFromDataRow(System.Data.DataRow dr1)
        {
            // Columns are read by direct cast, so a NULL or differently typed value throws
            // InvalidCastException. deleted and unsent are stored as integers, and any nonzero
            // value reads as true.
            this.ConversationID = (Guid)dr1["conversationid"];
            this.RowID = (Guid)dr1["rowid"];
            this.RowType = dr1["rowtype"].ToString();
            this.Description = dr1["description"].ToString();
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
            RowID = Guid.Empty;
            RowType = "";
            Description = "";
            Deleted = false;
            DateChangedTicks = 0;
            Unsent = false;
        }



        public void Save()
        {
            // With an empty conversation ID nothing is written and no event is raised.
            if (this.ConversationID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    // INSERT OR REPLACE lets one method both create and update: if the new row
                    // conflicts with a uniqueness constraint, SQLite deletes the old row and
                    // inserts this one.
                    string query = "INSERT OR REPLACE INTO conversationtags(conversationid,rowid,rowtype," +
                        "description,deleted,datechangedticks,unsent) VALUES(@conversationid,@rowid,@rowtype,@description,@deleted,@datechangedticks,@unsent)";

                    using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.Parameters.AddWithValue("@conversationid", this.ConversationID);
                            cmd.Parameters.AddWithValue("@rowid", this.RowID);
                            cmd.Parameters.AddWithValue("@rowtype", this.RowType);
                            cmd.Parameters.AddWithValue("@description", this.Description);

                            Int64 deleted = 0;
                            // Writes true as 1 and false as 0, matching the integers
                            // LoadFromDataRow reads back.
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
                // The event is raised after the lock is released, so handlers run without holding
                // the database lock.
                if (this.UserDBInfo.CREventSource != null)
                {
                    UserDBInfo.CREventSource.ConversationTag_Changed(this.ConversationID, this.RowID, this.RowType, this.Deleted, this.Description, this.Unsent, CREventTypeVerb.Update);
                }
            }
        }

        public void Delete()
        {
            // Values are copied first because Clear, called inside the lock, resets every field,
            // and the Destroy event must still describe the removed row.
            Guid conversationid = ConversationID;
            Guid rowid = RowID;
            string rowtype = RowType;
            bool deleted = this.Deleted;
            string description = this.Description;
            bool unsent = this.Unsent;
            lock (typeof(DatabaseLocker))
            {
                string query = "DELETE FROM conversationtags WHERE conversationid=@conversationid and rowid=@rowid and rowtype=@rowtype";
                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        connection.Open();
                        // The WHERE clause uses the current key, so an object whose load failed
                        // targets the new GUID and empty row ID that Clear assigned.
                        cmd.Parameters.AddWithValue("@conversationid", this.ConversationID);
                        cmd.Parameters.AddWithValue("@rowid", this.RowID);
                        cmd.Parameters.AddWithValue("@rowtype", this.RowType);
                        cmd.ExecuteNonQuery();
                        Clear();
                    }
                    connection.Close();
                }
            }
            if (this.UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.ConversationTag_Changed(conversationid, rowid, rowtype, deleted, description, unsent, CREventTypeVerb.Destroy);
            }
        }

    }
}
