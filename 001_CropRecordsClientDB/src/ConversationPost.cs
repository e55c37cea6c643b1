/*
 * Stores conversation messages as rows of the SQLite conversationposts table, together with a
 * repository that creates, fetches and bulk-deletes them. ConversationPost follows a
 * load/save/delete cycle: Load reads by post ID through LoadFromDataRow and resets the object with
 * Clear on a miss, Save checks for the ID and then updates or inserts, and Delete removes the row.
 * Database work runs inside the same lock on the DatabaseLocker type that Conversation uses, with
 * a new connection for each operation. Changes are announced through UserDBInfo.CREventSource with
 * both the post ID and its parent conversation ID.
 */
namespace CropRecordsClientDB
{
    using global::CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using System;
    using System.Data;
    using System.Data.SQLite;

    /// <summary>
    /// Each post points to its conversation through ConversationID and may reference an attached
    /// file by FileReferenceID, along with its name, size and checksum text; none of these links
    /// are checked here.
    /// </summary>
    public class ConversationPost : CropRecordsPCL.Models.Messaging.IConversationPost
    {
        /// <summary>
        /// Starts unsaved with a fresh ConversationPostID. ConversationID stays Guid.Empty and is
        /// stored that way unless it is set before Save.
        /// </summary>
        public ConversationPost(DBInfo dbinfo)
        {
            UserDBInfo = dbinfo;
        }

        /// <summary>
        /// If no row matches, Load clears the object: the post ID becomes Guid.Empty and
        /// ConversationID becomes a new Guid, so a later Save inserts a new post.
        /// </summary>
        public ConversationPost(DBInfo dbinfo, Guid conversationPostID)
        {
            UserDBInfo = dbinfo;

            Load(conversationPostID);
        }

        #region Properties
        public DBInfo UserDBInfo { get; }

        public bool ExistsInDatabase { get; set; } = false;
        /// <summary>
        /// A new Guid by default, so a post from CreateNew can be saved without assigning an ID
        /// first.
        /// </summary>
        public Guid ConversationPostID { get; set; } = Guid.NewGuid();
        public Guid ConversationID { get; set; } = Guid.Empty;
        public long DateChangedTicks { get; set; } = default;
        public Guid ContactID { get; set; } = Guid.Empty;
        public string CreatedBy { get; set; } = "";
        public long PostTimeStampTicks { get; set; } = default;
        public string PostText { get; set; } = "";
        public Guid FileReferenceID { get; set; } = Guid.Empty;
        public bool Deleted { get; set; } = default;
        public bool Read { get; set; } = default;
        public bool Unsent { get; set; } = default;
        public string Sha1Checksum { get; set; } = "";
        public long FileSize { get; set; } = default;
        public string FileName { get; set; } = "";
        public bool Modified { get; set; } = default;
        #endregion

        #region Methods

        /// <summary>
        /// After a failed load the ID is Guid.Empty, so this returns false without querying.
        /// </summary>
        public bool Reload()
        {
            return Load(ConversationPostID);
        }

        public bool Load(Guid IDToLoad)
        {
            ConversationPostID = IDToLoad;
            this.ExistsInDatabase = false;

            bool ret_val = false;

            // An empty ID skips the query; ret_val stays false and Clear runs below.
            if (ConversationPostID != Guid.Empty)
            {
                // Holds the shared lock for the whole read, from opening the connection to closing
                // it.
                lock (typeof(DatabaseLocker))
                {
                    string sqlcmd = "SELECT * FROM conversationposts WHERE conversationpostid=@conversationpostid";

                    using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                    {
                        connection.Open();

                        using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                        {
                            command.Parameters.AddWithValue("@conversationpostid", IDToLoad);

                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, null))
                            {
                                DataTable table = new DataTable();

                                adapter.Fill(table);
                                // Only the first matching row is read.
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

            // Any miss resets the fields, so no values from an earlier load remain.
            if (ret_val == false)
            {
                Clear();
            }

            return ret_val;
        }

        /// <summary>
        /// Direct unboxing casts mean a DBNull or mistyped column throws InvalidCastException. This
        /// includes contactid and filereferenceid, so those columns need Guid values to load even
        /// when no contact or file is linked. Integer flags map 0 to false and any other value to
        /// true, and text columns such as sha1checksum pass through ToString, which turns DBNull
        /// into an empty string.
        /// </summary>
        public bool LoadFromDataRow(System.Data.DataRow dr1)
        {
            this.ConversationPostID = (Guid)dr1["conversationpostid"];
            this.ConversationID = (Guid)dr1["conversationid"];
            this.DateChangedTicks = (long)dr1["datechangedticks"];
            this.ContactID = (Guid)dr1["contactid"];
            this.CreatedBy = dr1["createdby"].ToString();
            this.PostTimeStampTicks = (long)dr1["posttimestampticks"];
            this.PostText = dr1["posttext"].ToString();
            this.FileReferenceID = (Guid)dr1["filereferenceid"];
            long tempLong1 = (long)dr1["deleted"];
            this.Deleted = tempLong1 == 0 ? false : true;
            long tempLong2 = (long)dr1["read"];
            this.Read = tempLong2 == 0 ? false : true;
            long tempLong3 = (long)dr1["unsent"];
            this.Unsent = tempLong3 == 0 ? false : true;
            this.Sha1Checksum = dr1["sha1checksum"].ToString();
            this.FileSize = (long)dr1["filesize"];
            this.FileName = dr1["filename"].ToString();
            long tempLong4 = (long)dr1["modified"];
            this.Modified = tempLong4 == 0 ? false : true;

            // Finish up
            bool ret_val = true;

            // Marks the object as existing even when called directly with a row from another
            // query.
            this.ExistsInDatabase = true;

            return ret_val;
        }

        /// <summary>
        /// Here ConversationID gets a new Guid rather than Guid.Empty, while the post ID becomes
        /// Guid.Empty. ExistsInDatabase is left as it is; on the Load path it is already false by
        /// this point.
        /// </summary>
        private void Clear()
        {
            this.ConversationID = Guid.NewGuid();
            this.ConversationPostID = Guid.Empty;
            this.DateChangedTicks = 0;
            this.ContactID = Guid.Empty;
            this.CreatedBy = "";
            this.PostTimeStampTicks = 0;
            this.PostText = "";
            this.FileReferenceID = Guid.Empty;
            this.Deleted = false;
            this.Read = false;
            this.Unsent = false;
            this.Sha1Checksum = "";
            this.FileSize = 0;
            this.FileName = "";
            this.Modified = false;
        }

        public void Save()
        {
            // A cleared post gets a new ID here, so saving after a failed Load or after Delete
            // inserts a new row.
            if (ConversationPostID == Guid.Empty)
            {
                ConversationPostID = Guid.NewGuid();
            }

            bool update_saved = false;
            // This lock covers only the existence check; UpdateSaved or InsertNew takes it again
            // for the write.
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "SELECT conversationpostid FROM conversationposts WHERE conversationpostid=@conversationpostid";

                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@conversationpostid", this.ConversationPostID);

                        using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(command, null))
                        {
                            DataTable table = new DataTable();

                            adapter.Fill(table);
                            // Any matching row chooses UPDATE; otherwise the post is inserted.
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

                // Every column except the key is rewritten, including conversationid, so a changed
                // ConversationID moves the post to another conversation when it is updated.
                sqlcmd = "" +
                "UPDATE conversationposts SET " +
                "conversationid=@conversationid " +
                ",datechangedticks=@datechangedticks " +
                ",contactid=@contactid" +
                ",createdby=@createdby" +
                ",posttimestampticks=@posttimestampticks " +
                ",posttext=@posttext" +
                ",filereferenceid=@filereferenceid" +
                ",deleted=@deleted" +
                ",read=@read" +
                ",unsent=@unsent" +
                ",sha1checksum=@sha1checksum" +
                ",filesize=@filesize" +
                ",filename=@filename" +
                ",modified=@modified " +
                "WHERE conversationpostid=@conversationpostid";

                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        // Parameters are bound by name, so these calls can differ from the SQL
                        // column order, as the key added further down shows.
                        command.Parameters.AddWithValue("@conversationid", this.ConversationID);
                        command.Parameters.AddWithValue("@datechangedticks", this.DateChangedTicks);
                        command.Parameters.AddWithValue("@contactid", this.ContactID);
                        command.Parameters.AddWithValue("@createdby", this.CreatedBy);
                        command.Parameters.AddWithValue("@posttimestampticks", this.PostTimeStampTicks);
                        command.Parameters.AddWithValue("@posttext", this.PostText);
                        command.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
                        // Flags are written as 1 or 0, matching the zero test in LoadFromDataRow.
                        long tempLong1 = this.Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", tempLong1);

                        long tempLong2 = this.Read == true ? 1 : 0;
                        command.Parameters.AddWithValue("@read", tempLong2);
                        long tempLong3 = this.Unsent == true ? 1 : 0;
                        command.Parameters.AddWithValue("@unsent", tempLong3);

                        command.Parameters.AddWithValue("@conversationpostid", this.ConversationPostID);
                        command.Parameters.AddWithValue("@sha1checksum", this.Sha1Checksum);
                        command.Parameters.AddWithValue("@filesize", this.FileSize);
                        command.Parameters.AddWithValue("@filename", this.FileName);
                        long tempLong4 = this.Modified == true ? 1 : 0;
                        command.Parameters.AddWithValue("@modified", tempLong4);

                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }

                this.ExistsInDatabase = true;
            }


            // Raised after the lock is released, carrying the post ID and its conversation ID;
            // skipped when no event source is set.
            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.ConversationPost_Changed(ConversationPostID, ConversationID, CREventTypeVerb.Update);
            }
        }

        private void InsertNew()
        {
            // The column list and the VALUES list pair up by position, so each column name must
            // sit at the same place as its parameter; the values themselves are then bound by
            // name.
            string sqlcmd = "" +
    "INSERT INTO conversationposts(" +
    "conversationpostid" +
    ",conversationid" +
    ",datechangedticks" +
    ",contactid" +
    ",createdby" +
    ",posttimestampticks" +
    ",posttext" +
    ",filereferenceid" +
    ",deleted" +
    ",read" +
    ",unsent" +
    ",sha1checksum" +
    ",filesize" +
    ",filename" +
    ",modified" +
    ") VALUES(" +
    "@conversationpostid" +
    ",@conversationid" +
    ",@datechangedticks" +
    ",@contactid" +
    ",@createdby" +
    ",@posttimestampticks" +
    ",@posttext" +
    ",@filereferenceid" +
    ",@deleted" +
    ",@read" +
    ",@unsent" +
    ",@sha1checksum" +
    ",@filesize" +
    ",@filename" +
    ",@modified" +
    ")";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        command.Parameters.AddWithValue("@conversationpostid", this.ConversationPostID);
                        command.Parameters.AddWithValue("@conversationid", this.ConversationID);
                        command.Parameters.AddWithValue("@datechangedticks", this.DateChangedTicks);
                        command.Parameters.AddWithValue("@contactid", this.ContactID);
                        command.Parameters.AddWithValue("@createdby", this.CreatedBy);
                        command.Parameters.AddWithValue("@posttimestampticks", this.PostTimeStampTicks);
                        command.Parameters.AddWithValue("@posttext", this.PostText);
                        command.Parameters.AddWithValue("@filereferenceid", this.FileReferenceID);
                        long tempLong1 = this.Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", tempLong1);

                        long tempLong2 = this.Read == true ? 1 : 0;
                        command.Parameters.AddWithValue("@read", tempLong2);
                        long tempLong3 = this.Unsent == true ? 1 : 0;
                        command.Parameters.AddWithValue("@unsent", tempLong3);

                        command.Parameters.AddWithValue("@sha1checksum", this.Sha1Checksum);
                        command.Parameters.AddWithValue("@filesize", this.FileSize);
                        command.Parameters.AddWithValue("@filename", this.FileName);
                        long tempLong4 = this.Modified == true ? 1 : 0;
                        command.Parameters.AddWithValue("@modified", tempLong4);

                        command.ExecuteNonQuery();

                    }

                    connection.Close();

                }

                // Reached only if the insert did not throw; an exception from ExecuteNonQuery
                // skips both this flag and the Create event.
                this.ExistsInDatabase = true;
            }

            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.ConversationPost_Changed(ConversationPostID, ConversationID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Both IDs are captured first because Clear blanks the post ID and replaces ConversationID
        /// with a new Guid, and the Destroy event needs the originals.
        /// </summary>
        public void Delete()
        {
            Guid pk = ConversationPostID;
            Guid cn = ConversationID;

            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "DELETE FROM conversationposts WHERE conversationpostid=@conversationpostid";

                using (SQLiteConnection connection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        connection.Open();

                        command.Parameters.AddWithValue("@conversationpostid", ConversationPostID);

                        // The number of affected rows is not checked, so deleting an absent post
                        // still clears the object and still raises the event.
                        command.ExecuteNonQuery();

                        Clear();
                    }

                    connection.Close();
                }
            }

            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.ConversationPost_Changed(pk, cn, CREventTypeVerb.Destroy);
            }
        }

        #endregion
    }

    /// <summary>
    /// Event payload naming the affected post and its conversation; both fields default to
    /// Guid.Empty.
    /// </summary>
    public class ConversationPost_EventArgs : CR_EventArgs
    {
        public Guid ConversationPostID = Guid.Empty;
        public Guid ConversationID = Guid.Empty;
    }

    /// <summary>
    /// Thin factory over ConversationPost that takes the DBInfo from the supplied CRDataContext on
    /// each call.
    /// </summary>
    public class ConversationPostRepository : CropRecordsPCL.Models.Messaging.IConversationPostRepository
    {
        CRDataContext dataContext;

        public ConversationPostRepository(CRDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        /// <summary>
        /// Never returns null. When no row matches, the returned post is cleared, with
        /// ConversationPostID equal to Guid.Empty and ExistsInDatabase false, so callers test that
        /// flag rather than null.
        /// </summary>
        public CropRecordsPCL.Models.Messaging.IConversationPost GetByID(Guid id)
        {
           return new ConversationPost(dataContext.UserDBInfo, id);
        }

        /// <summary>
        /// Returns an unsaved post with a fresh ID; nothing is written until its Save is called.
        /// </summary>
        public CropRecordsPCL.Models.Messaging.IConversationPost CreateNew()
        {
            return new ConversationPost(dataContext.UserDBInfo);
        }

        /// <summary>
        /// Removes every row in one statement under the shared lock. No ConversationPost_Changed
        /// events are raised, and post objects already in memory keep their fields and
        /// ExistsInDatabase flag.
        /// </summary>
        public void DeleteAll()
        {
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "DELETE FROM conversationposts";

                using (SQLiteConnection connection = new SQLiteConnection(dataContext.UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sqlcmd, connection))
                    {
                        connection.Open();

                        command.ExecuteNonQuery();
                    }

                    connection.Close();
                }
            }
        }
    }
}
