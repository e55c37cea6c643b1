/*
 * Reads and updates conversation data in the user's SQLite database: conversations, their posts,
 * shares, users and tags, plus a per-conversation post tick value and unsent draft text. Each
 * method opens its own connection from the data context's connection string, runs one
 * parameterized statement and closes the connection again. Readers fill a DataTable through
 * SRSQLiteDataAdapter and hand each row to the matching model's LoadFromDataRow, bound to the same
 * DBInfo. DeleteAll, SetPostTicks, SetUnsentText and the query in UpdateUnreadPosts lock on the
 * DatabaseLocker type, while the other reads run without that lock. Single-item lookups return
 * null when no row matches, and list lookups return an empty list.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models.Messaging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class ConversationRepository : IConversationRepository
{
    /// <summary>
    /// Supplies UserDBInfo, whose ConnectionString every query here uses and which is handed to
    /// each model object this class builds.
    /// </summary>
    private CRDataContext _DataContext;
    public ConversationRepository(CRDataContext dataContext)
    {
        _DataContext = dataContext;
    }
    /// <summary>
    /// Adds no query of its own; whatever loading happens for the id is done inside the
    /// Conversation constructor.
    /// </summary>
    public IConversation GetByID(Guid id)
    {
        Conversation retval = new Conversation(this._DataContext.UserDBInfo, id);
        return retval;
    }
    /// <summary>
    /// Returns a Conversation built from the DBInfo alone, with no id passed in; this method itself
    /// writes nothing to the database.
    /// </summary>
    public IConversation CreateNew()
    {
        Conversation retval = new Conversation(this._DataContext.UserDBInfo);
        return retval;
    }
    /// <summary>
    /// Returns only conversations whose deleted column is 0, so soft-deleted rows are hidden. There
    /// is no ORDER BY, so the list is in whatever order SQLite yields the rows. Each row becomes
    /// its own new Conversation object.
    /// </summary>
    public List<IConversation> GetConversations()
    {
        List<IConversation> retval = new List<IConversation>();
        string sql = "SELECT * FROM conversations WHERE conversations.deleted=0";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        // With zero matching rows the loop is skipped and the caller gets an empty
                        // list, not null.
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dtbl.Rows)
                            {
                                Conversation item = new Conversation(_DataContext.UserDBInfo);
                                item.LoadFromDataRow(dr1);
                                retval.Add(item);
                            }
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    public List<IConversationPost> GetConversationPosts(IConversation conversation, bool includeDeleted)
    {
        List<IConversationPost> retval = new List<IConversationPost>();
        string sql = "SELECT * FROM conversationposts WHERE deleted=0 and conversationid=@conversationid";
        // Dropping the deleted=0 filter also returns soft-deleted posts, i.e. rows whose deleted
        // value is nonzero.
        if (includeDeleted)
        {
            sql = "SELECT * FROM conversationposts WHERE conversationid=@conversationid";
        }
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dtbl.Rows)
                            {
                                ConversationPost item = new ConversationPost(_DataContext.UserDBInfo);
                                item.LoadFromDataRow(dr1);
                                retval.Add(item);
                            }
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Returns only shares not flagged deleted for the conversation, one ConversationShare per row,
    /// with no ordering applied.
    /// </summary>
    public List<IConversationShare> GetConversationShares(IConversation conversation)
    {
        List<IConversationShare> retval = new List<IConversationShare>();
        string sql = "SELECT * FROM conversationshares WHERE deleted=0 and conversationid=@conversationid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dtbl.Rows)
                            {
                                ConversationShare item = new ConversationShare(_DataContext.UserDBInfo);
                                item.LoadFromDataRow(dr1);
                                retval.Add(item);
                            }
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Unlike ConversationShare.Load, this lookup skips rows flagged deleted, so a soft-deleted
    /// share yields null here even though the row still exists. If several rows match, only Rows[0]
    /// is used and the rest are ignored.
    /// </summary>
    public IConversationShare GetConversationShare(IConversation conversation, Guid companyID)
    {
        IConversationShare retval = null;
        string sql = "SELECT * FROM conversationshares WHERE deleted=0 and conversationid=@conversationid and companyID=@companyid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                thisCommand.Parameters.AddWithValue("@companyid", companyID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            DataRow dr1 = dtbl.Rows[0];
                            ConversationShare item = new ConversationShare(_DataContext.UserDBInfo);
                            item.LoadFromDataRow(dr1);
                            retval = item;
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Returns the non-deleted user rows of the conversation, one ConversationUser per row; an
    /// empty list means no active users.
    /// </summary>
    public List<IConversationUser> GetConversationUsers(IConversation conversation)
    {
        List<IConversationUser> retval = new List<IConversationUser>();
        string sql = "SELECT * FROM conversationusers WHERE deleted=0 and conversationid=@conversationid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dtbl.Rows)
                            {
                                ConversationUser item = new ConversationUser(_DataContext.UserDBInfo);
                                item.LoadFromDataRow(dr1);
                                retval.Add(item);
                            }
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Matches on both conversation id and contact id among non-deleted rows; returns null when
    /// none match, and takes Rows[0] when more than one does.
    /// </summary>
    public IConversationUser GetConversationUser(IConversation conversation, Guid contactID)
    {
        IConversationUser retval = null;
        string sql = "SELECT * FROM conversationusers WHERE deleted=0 and conversationid=@conversationid and contactid=@contactid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                thisCommand.Parameters.AddWithValue("@contactid", contactID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            DataRow dr1 = dtbl.Rows[0];
                            ConversationUser item = new ConversationUser(_DataContext.UserDBInfo);
                            item.LoadFromDataRow(dr1);
                            retval = item;
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Filters on the rowid column equalling the given Guid along with the conversation id and
    /// deleted=0; returns null when nothing matches, otherwise the first matching row as a
    /// ConversationTag.
    /// </summary>
    public IConversationTag GetConversationTag(IConversation conversation, Guid rowID)
    {
        IConversationTag retval = null;
        string sql = "SELECT * FROM conversationtags WHERE deleted=0 and conversationid=@conversationid and rowid=@rowid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                thisCommand.Parameters.AddWithValue("@rowid", rowID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            DataRow dr1 = dtbl.Rows[0];
                            ConversationTag item = new ConversationTag(_DataContext.UserDBInfo);
                            item.LoadFromDataRow(dr1);
                            retval = item;
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Returns every non-deleted tag of the conversation; a conversation with no tags yields an
    /// empty list.
    /// </summary>
    public List<IConversationTag> GetConversationTags(IConversation conversation)
    {
        List<IConversationTag> retval = new List<IConversationTag>();
        string sql = "SELECT * FROM conversationtags WHERE deleted=0 and conversationid=@conversationid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in dtbl.Rows)
                            {
                                ConversationTag item = new ConversationTag(_DataContext.UserDBInfo);
                                item.LoadFromDataRow(dr1);
                                retval.Add(item);
                            }
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }
        return retval;
    }
    /// <summary>
    /// Removes every row of the conversations table, flagged deleted or not. The statement touches
    /// only that table, so posts, shares, users, tags and conversations_unsent rows remain. The
    /// DatabaseLocker lock keeps it from overlapping other writes in this process that take the
    /// same lock.
    /// </summary>
    public void DeleteAll()
    {
        lock (typeof(DatabaseLocker))
        {
            string sql = "DELETE FROM conversations";
            using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
            {
                using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                {
                    // The connection only has to be open when the command executes, so opening it
                    // after the command is built works.
                    m_dbConnection.Open();
                    thisCommand.ExecuteNonQuery();
                }
                m_dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Overwrites postticks for the matching conversation. If no row has that id, the UPDATE
    /// affects zero rows and nothing is created or reported.
    /// </summary>
    public void SetPostTicks(Guid conversationID, long postTicks)
    {
        lock (typeof(DatabaseLocker))
        {
            string sql = "UPDATE conversations SET postticks=@postticks WHERE conversationid=@conversationid";
            using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
            {
                m_dbConnection.Open();
                using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                {
                    thisCommand.Parameters.AddWithValue("@conversationid", conversationID);
                    thisCommand.Parameters.AddWithValue("@postticks", postTicks);
                    thisCommand.ExecuteNonQuery();
                }
                m_dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Returns 0 when no conversation row matches. A row whose postticks is NULL would make the
    /// unboxing cast to long throw InvalidCastException instead of returning 0.
    /// </summary>
    public long GetPostTicks(Guid conversationID)
    {
        long retval = 0;
        string sql = "SELECT postticks FROM conversations WHERE conversationid=@conversationid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversationID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            retval = (long)dtbl.Rows[0]["postticks"];
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }

        return retval;
    }
    /// <summary>
    /// Returns "" when no draft row exists; a NULL unsenttext also becomes "", because
    /// DBNull.ToString() yields an empty string.
    /// </summary>
    public string GetUnsentText(Guid conversationID)
    {
        string retval = "";
        string sql = "SELECT unsenttext FROM conversations_unsent WHERE conversationid=@conversationid";
        using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
        {
            m_dbConnection.Open();
            using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
            {
                thisCommand.Parameters.AddWithValue("@conversationid", conversationID);
                using (DataTable dtbl = new DataTable())
                {
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                    {
                        da.Fill(dtbl);
                        if (dtbl != null && dtbl.Rows.Count > 0)
                        {
                            retval = dtbl.Rows[0]["unsenttext"].ToString();
                        }
                    }
                }
            }
            m_dbConnection.Close();
        }

        return retval;
    }
    /// <summary>
    /// Uses INSERT OR REPLACE, so a row that conflicts with a uniqueness constraint on
    /// conversations_unsent is replaced instead of raising an error. A repeat call therefore
    /// overwrites the earlier draft only if that table keeps conversationid unique.
    /// </summary>
    public void SetUnsentText(Guid conversationID, string unSentText)
    {
        lock (typeof(DatabaseLocker))
        {
            string sql = "INSERT OR REPLACE INTO conversations_unsent " +
                    "(conversationid,unsenttext) VALUES(@conversationid,@unsenttext)";
            using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
            {
                m_dbConnection.Open();
                using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                {
                    thisCommand.Parameters.AddWithValue("@conversationid", conversationID);
                    thisCommand.Parameters.AddWithValue("@unsenttext", unSentText);
                    thisCommand.ExecuteNonQuery();
                }
                m_dbConnection.Close();
            }
        }
    }
    /// <summary>
    /// Recomputes the conversation's UnreadPosts flag from its non-deleted posts and saves the
    /// conversation only when the flag actually changed. The query runs under the DatabaseLocker
    /// lock, while Reload and Save are called after that lock is released.
    /// </summary>
    public void UpdateUnreadPosts(IConversation conversation)
    {
        bool unreadPosts = false;
        lock (typeof(DatabaseLocker))
        {
            // min(read) is 0 as soon as any live post has read=0, and COALESCE turns the NULL from
            // a post-free conversation into 1. Example: read values 1,0,1 give 0, so unreadPosts
            // is true; no posts gives 1, so unreadPosts is false.
            string sql = "SELECT COALESCE( min(read), 1) as allread FROM conversationposts WHERE conversationid=@conversationid and deleted=0";
            using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
            {
                m_dbConnection.Open();
                using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                {
                    thisCommand.Parameters.AddWithValue("@conversationid", conversation.ConversationID);
                    using (DataTable dtbl = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                        {
                            da.Fill(dtbl);
                            if (dtbl != null && dtbl.Rows.Count > 0)
                            {
                                // The cast expects the aggregate as a long, which is how SQLite
                                // returns integer values through this provider.
                                unreadPosts = ((long)dtbl.Rows[0]["allread"]) == 0;
                            }
                        }
                    }
                }
                m_dbConnection.Close();
            }
        }
        //Due to threading issues, it is possible that a different object loaded the conversation, so reload to make sure information is current.
        conversation.Reload();
        // Comparing against the freshly reloaded value means an unchanged flag causes no write and
        // no change event.
        if (conversation.UnreadPosts != unreadPosts)
        {
            conversation.UnreadPosts = unreadPosts;
            //Do a full save to also trigger sending the event with the Changed Notifier.
            conversation.Save();
        }

    }
}
