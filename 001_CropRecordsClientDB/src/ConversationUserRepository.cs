/*
 * Hands out ConversationUser objects bound to the data context's UserDBInfo, and empties the whole
 * conversationusers table. GetByID loads the row during construction, while CreateNew returns an
 * unsaved object.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models.Messaging;

namespace CropRecordsClientDB
{
    public class ConversationUserRepository : IConversationUserRepository
    {
        private CRDataContext _dataContext;

        public ConversationUserRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public IConversationUser GetByID(Guid conversationid, Guid contactID)
        {
            // A missing row still returns a non-null object, with ExistsInDatabase false and
            // cleared fields.
            return new ConversationUser(_dataContext.UserDBInfo, conversationid, contactID);
        }

        public IConversationUser CreateNew()
        {
            // Nothing is stored until the caller fills the fields and calls Save.
            ConversationUser newconversationtag = new ConversationUser(_dataContext.UserDBInfo);
            return newconversationtag;
        }


        public void DeleteAll()
        {
            lock (typeof(DatabaseLocker))
            {
                // With no WHERE clause, every row for every conversation is removed, and no change
                // event is raised.
                string query = "DELETE FROM conversationusers";
                using (SQLiteConnection connection = new SQLiteConnection(_dataContext.UserDBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                    {
                        connection.Open();
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
            }
        }
    }
}
