/*
 * Creates user records, fetches one by conversation and contact ID, and deletes them all.
 */
using System;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationUserRepository
    {
        IConversationUser CreateNew ();
        IConversationUser GetByID (Guid conversationID, Guid contactID);
        void DeleteAll ();
    }
}
