/*
 * Holds one row of conversationshares, keyed by conversation id and company id. Load fetches that
 * row by both keys, including rows flagged deleted, and LoadFromDataRow maps its columns onto the
 * properties, turning the integer deleted and unsent columns into bools by testing for nonzero.
 * Save writes every column with INSERT OR REPLACE and then raises ConversationShare_Changed with
 * Update. Delete removes the row, clears the object and raises the same event with Destroy, using
 * values captured before the clear. Load, Save and Delete each do their database work inside a
 * lock on the DatabaseLocker type, and the events are raised after that lock is released.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models.Messaging;
using System;
using System.Data;
using System.Data.SQLite;
namespace CropRecordsClientDB;
public class ConversationShare : IConversationShare
{
    public DBInfo UserDBInfo { get; }

    public bool ExistsInDatabase { get; set; }
    /// <summary>
    /// Defaults to a fresh Guid, so a new share already has a non-empty id and Save will write it;
    /// CompanyID starts as Guid.Empty until set.
    /// </summary>
    public Guid ConversationID { get; set; } = Guid.NewGuid();
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string CompanyName { get; set; } = "";
    public bool Deleted { get; set; }
    public long DateChangedTicks { get; set; }
    public bool Unsent { get; set; }
    public ConversationShare(DBInfo dbinfo)
    {
        this.UserDBInfo = dbinfo;
    }
    public ConversationShare(DBInfo dbinfo, Guid conversationID, Guid companyID)
    {
        this.UserDBInfo = dbinfo;
        Load(conversationID, companyID);
    }
    public bool Reload() => Load(ConversationID, CompanyID);
    /// <summary>
    /// Returns false without querying when conversationID is Guid.Empty. On any miss, Clear
    /// replaces ConversationID with a new Guid and CompanyID with Empty, so the requested keys are
    /// not kept. Example: Load(Guid.Empty, x) returns false, leaving a random ConversationID and an
    /// empty CompanyID.
    /// </summary>
    public bool Load(Guid conversationID, Guid companyID)
    {
        this.ConversationID = conversationID;
        this.CompanyID = companyID;
        // Reset before the query because Clear does not touch this flag; on a miss it therefore
        // stays false.
        this.ExistsInDatabase = false;
        bool retval = false;
        if (conversationID != Guid.Empty)
        {
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT * FROM conversationshares WHERE conversationid=@conversationid AND companyid=@companyid";
                using (SQLiteConnection m_dbConnection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    m_dbConnection.Open();
                    using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                    {
                        thisCommand.Parameters.AddWithValue("@conversationid", conversationID);
                        thisCommand.Parameters.AddWithValue("@companyid", companyID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(thisCommand))
                        {
                            DataTable dtbl = new DataTable();
                            da.Fill(dtbl);

                            if (dtbl != null && dtbl.Rows.Count > 0)
                            {
                                this.ExistsInDatabase = true;
                                DataRow dr1 = dtbl.Rows[0];
                                retval = LoadFromDataRow(dr1);
                            }
                        }
                    }
                    m_dbConnection.Close();
                }
            }
        }
        if (!retval)
        {
            Clear();
        }
        return retval;
    }
    /// <summary>
    /// Needs conversationid and companyid stored as Guids and datechangedticks, deleted and unsent
    /// as integers; a NULL or differently typed value in one of those columns makes the cast throw.
    /// Returns true whenever it finishes without throwing.
    /// </summary>
    public bool LoadFromDataRow(DataRow dr1)
    {
        this.ConversationID = (Guid)dr1["conversationid"];
        this.CompanyID = (Guid)dr1["companyid"];
        this.CompanyName = dr1["fullname"].ToString();
        this.DateChangedTicks = ((long)dr1["datechangedticks"]);
        long Deleted1 = (long)dr1["deleted"];
        this.Deleted = (Deleted1 != 0 ? true : false);
        long Unsent1 = (long)dr1["unsent"];
        this.Unsent = (Unsent1 != 0 ? true : false);
        bool retval = true;
        this.ExistsInDatabase = true;
        return retval;
    }
    /// <summary>
    /// Leaves ExistsInDatabase and UserDBInfo untouched and gives ConversationID a new random Guid
    /// instead of Guid.Empty.
    /// </summary>
    private void Clear()
    {
        this.ConversationID = Guid.NewGuid();
        this.CompanyID = Guid.Empty;
        this.CompanyName = "";
        this.Deleted = false;
        this.DateChangedTicks = 0;
        this.Unsent = false;
    }
    /// <summary>
    /// With an empty ConversationID nothing is written and no event is raised. Otherwise the row is
    /// upserted, ExistsInDatabase becomes true, and the change event fires outside the lock.
    /// </summary>
    public void Save()
    {
        if (this.ConversationID != Guid.Empty)
        {
            lock (typeof(DatabaseLocker))
            {
                string sql = "INSERT OR REPLACE INTO conversationshares" +
                    "(conversationid,companyid,fullname,deleted,datechangedticks,unsent) " +
                    "VALUES(" +
                    "@conversationid," +
                    "@companyid," +
                    "@fullname," +
                    "@deleted," +
                    "@datechangedticks," +
                    "@unsent)";
                using (SQLiteConnection m_dbConnection = new SQLiteConnection(UserDBInfo.ConnectionString))
                {
                    m_dbConnection.Open();
                    using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                    {
                        thisCommand.Parameters.AddWithValue("@conversationid", ConversationID);
                        thisCommand.Parameters.AddWithValue("@companyid", CompanyID);
                        thisCommand.Parameters.AddWithValue("@fullname", CompanyName);
                        long Deleted1 = (this.Deleted ? 1 : 0);
                        thisCommand.Parameters.AddWithValue("@deleted", Deleted1);
                        thisCommand.Parameters.AddWithValue("@datechangedticks", DateChangedTicks);
                        long Unsent1 = (this.Unsent ? 1 : 0);
                        thisCommand.Parameters.AddWithValue("@unsent", Unsent1);
                        thisCommand.ExecuteNonQuery();
                    }
                    m_dbConnection.Close();
                }
                this.ExistsInDatabase = true;
            }
            // Saving works the same without an event source; only the notification is skipped.
            if (UserDBInfo.CREventSource != null)
            {
                UserDBInfo.CREventSource.ConversationShare_Changed(this.ConversationID, this.CompanyID, this.Deleted, this.CompanyName, this.Unsent, CREventTypeVerb.Update);
            }
        }
    }
    /// <summary>
    /// Removes the row outright instead of setting Deleted. The old values are captured first
    /// because Clear, run inside the lock, overwrites them before the Destroy event is raised. The
    /// event fires even when no row matched, and ExistsInDatabase keeps its previous value.
    /// </summary>
    public void Delete()
    {
        Guid oldConversationID = ConversationID;
        Guid oldCompanyID = CompanyID;
        bool oldDeleted = Deleted;
        string oldCompanyName = CompanyName;
        bool oldUnsent = Unsent;
        lock (typeof(DatabaseLocker))
        {
            string sql = "DELETE FROM conversationshares WHERE conversationid=@conversationid and companyid=@companyid";
            using (SQLiteConnection m_dbConnection = new SQLiteConnection(UserDBInfo.ConnectionString))
            {
                using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                {
                    m_dbConnection.Open();
                    thisCommand.Parameters.AddWithValue("@conversationid", ConversationID);
                    thisCommand.Parameters.AddWithValue("@companyid", CompanyID);
                    thisCommand.ExecuteNonQuery();
                    this.Clear();
                }
                m_dbConnection.Close();
            }
        }
        if (UserDBInfo.CREventSource != null)
        {
            UserDBInfo.CREventSource.ConversationShare_Changed(oldConversationID, oldCompanyID, oldDeleted, oldCompanyName, oldUnsent, CREventTypeVerb.Destroy);
        }
    }
}
