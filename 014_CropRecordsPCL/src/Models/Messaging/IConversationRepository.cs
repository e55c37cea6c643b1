/*
 * Store for conversations: it creates and fetches them, lists each conversation's posts, shares,
 * users and tags, and keeps post ticks and unsent text per conversation. Single share, user and
 * tag lookups are keyed by the conversation plus a company, contact or row ID.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationRepository
    {
        IConversation CreateNew ();
        IConversation GetByID (System.Guid id);
        List<IConversation> GetConversations ();
        List<IConversationPost> GetConversationPosts(IConversation conversation, bool includeDeleted);
        List<IConversationShare> GetConversationShares (IConversation conversation);
        IConversationShare GetConversationShare (IConversation conversation, System.Guid companyID);
        List<IConversationUser> GetConversationUsers (IConversation conversation);
        IConversationUser GetConversationUser (IConversation conversation, System.Guid contactID);
        /// <summary>
        /// Tags are fetched here by row ID alone, while IConversationTagRepository.GetByID also
        /// needs the row type.
        /// </summary>
        IConversationTag GetConversationTag (IConversation conversation, System.Guid rowID);
        List<IConversationTag> GetConversationTags (IConversation conversation);
        void DeleteAll ();
        void SetPostTicks(System.Guid conversationID, long postTicks);
        long GetPostTicks(System.Guid conversationID);
        string GetUnsentText(System.Guid conversationID);
        void SetUnsentText(System.Guid conversationID, string unSentText);
        /// <summary>
        /// Takes the whole conversation, unlike the tick and unsent-text members above, which take
        /// only its ID.
        /// </summary>
        void UpdateUnreadPosts(IConversation conversation);
    }
}
