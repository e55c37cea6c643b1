/*
 * Creates share records, fetches one by its conversation and company ID pair, and deletes them
 * all.
 */
using System;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationShareRepository
    {
        IConversationShare CreateNew ();
        IConversationShare GetByID (Guid conversationID, Guid companyID);
        void DeleteAll ();
    }
}
