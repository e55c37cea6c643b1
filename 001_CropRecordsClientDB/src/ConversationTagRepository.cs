/*
 * Hands out ConversationTag objects bound to the data context's UserDBInfo, and empties the whole
 * conversationtags table. GetByID loads the row as it is built, while CreateNew returns an unsaved
 * object.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models.Messaging;

namespace CropRecordsClientDB
{
    public class ConversationTagRepository : IConversationTagRepository
    {
        private CRDataContext _dataContext;

        public ConversationTagRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public IConversationTag GetByID(Guid conversationid, Guid rowID, string rowType)
        {
            // The lookup runs in the constructor, and a missing row still returns a non-null
            // object with ExistsInDatabase false.
            return new ConversationTag(_dataContext.UserDBInfo, conversationid, rowID, rowType);
        }

        public IConversationTag CreateNew()
        {
            // Nothing is written until the caller sets the fields and calls Save.
            ConversationTag newconversationtag = new ConversationTag(_dataContext.UserDBInfo);
            return newconversationtag;
        }


        public void DeleteAll()
        {
            lock (typeof(DatabaseLocker))
            {
                // With no WHERE clause, every tag of every conversation is removed, and no change
                // event is raised.
                string query = "DELETE FROM conversationtags";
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
