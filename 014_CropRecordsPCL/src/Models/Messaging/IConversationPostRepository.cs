/*
 * Creates conversation post records, fetches one by ID and deletes them all.
 */
using System;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationPostRepository
    {
        IConversationPost CreateNew();
        IConversationPost GetByID (Guid id);
        void DeleteAll();
    }
}
