/*
 * Tag records are looked up by all three key parts: conversation ID, row ID and row type.
 */
using System;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationTagRepository
    {
         IConversationTag CreateNew ();
         IConversationTag GetByID (Guid conversationID, Guid rowID, string rowType);
         void DeleteAll ();
    }
}
