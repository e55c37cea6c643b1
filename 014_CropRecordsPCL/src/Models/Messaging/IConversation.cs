/*
 * Describes a conversation that handles its own persistence through Save, Delete and Reload, with
 * change and creation times as long ticks and flags for deletion, archiving, locking, channel use
 * and unread posts.
 */
namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversation
    {
        System.Guid ConversationID { get; set; }
        long DateChangedTicks { get; set; }
        bool Deleted { get; set; }
        string Description { get; set; }
        long DateCreatedTicks { get; set; }
        bool Archived { get; set; }
        bool Locked { get; set; }
        string ConversationType { get; set; }
        bool Channel { get; set; }
        bool ExistsInDatabase { get; set; }
        /// <summary>
        /// PostTicks is the only read-only member; IConversationRepository offers SetPostTicks and
        /// GetPostTicks keyed by conversation ID.
        /// </summary>
        long PostTicks { get; }
        void Save ();
        void Delete ();
        bool Reload ();
        bool UnreadPosts { get; set; }
    }
}
