/*
 * Describes one post in a conversation, linked by ConversationID and an author ContactID, carrying
 * text, a file reference with its name, size and SHA-1 checksum, and read, unsent, modified and
 * deleted flags; like the conversation it saves, deletes and reloads itself.
 */
namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationPost
    {
        System.Guid ConversationPostID { get; set; }
        System.Guid ConversationID { get; set; }
        long DateChangedTicks { get; set; }
        System.Guid ContactID { get; set; }
        string CreatedBy { get; set; }
        long PostTimeStampTicks { get; set; }
        System.Guid FileReferenceID { get; set; }
        string PostText { get; set; }
        bool Deleted { get; set; }
        bool ExistsInDatabase { get; set; }
        bool Read { get; set; }
        void Save ();
        void Delete ();
        bool Reload ();
        bool Unsent { get; set; }
        /// <summary>
        /// Sha1Checksum, FileSize and FileName mirror the sha1Checksum, fileSize and fileName
        /// arguments of IMessagingClient.AddPost.
        /// </summary>
        string Sha1Checksum { get; set; }
        long FileSize { get; set; }
        string FileName { get; set; }
        bool Modified { get; set; }
    }
}
