/*
 * Builds ConversationShare objects bound to the data context's DBInfo and empties the
 * conversationshares table. GetByID loads the row through the ConversationShare constructor, and
 * CreateNew returns a blank share. DeleteAll removes every row, flagged deleted or not, while
 * holding the DatabaseLocker type lock. ConversationShare_EventArgs carries a share's key and
 * field values as public fields.
 */
using CropRecordsPCL.Models.Messaging;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB;

public class ConversationShareRepository : IConversationShareRepository
{
    private CRDataContext _DataContext;
    public ConversationShareRepository(CRDataContext dataContext)
    {
        _DataContext = dataContext;
    }
    public IConversationShare GetByID(Guid conversationid, Guid companyID)
    {
        ConversationShare retval = new ConversationShare(_DataContext.UserDBInfo, conversationid, companyID);
        return retval;
    }
    public IConversationShare CreateNew()
    {
        ConversationShare retval = new ConversationShare(_DataContext.UserDBInfo);
        return retval;
    }
    public void DeleteAll()
    {
        lock (typeof(DatabaseLocker))
        {
            string sql = "DELETE FROM conversationshares";
            using (SQLiteConnection m_dbConnection = new SQLiteConnection(_DataContext.UserDBInfo.ConnectionString))
            {
                using (SQLiteCommand thisCommand = new SQLiteCommand(sql, m_dbConnection))
                {
                    m_dbConnection.Open();
                    thisCommand.ExecuteNonQuery();
                }
                m_dbConnection.Close();
            }
        }
    }
}
public class ConversationShare_EventArgs : CR_EventArgs
{
    public bool Deleted;
    public Guid ConversationID = Guid.Empty;
    public Guid CompanyID = Guid.Empty;
    public String CompanyName = "";
    public bool Unsent;
    // Methods
    public ConversationShare_EventArgs()
    {

    }
}
