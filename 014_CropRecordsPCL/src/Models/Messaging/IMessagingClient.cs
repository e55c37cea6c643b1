/*
 * Client-side entry point for messaging: it lists conversations and their posts, users, tags and
 * shares, pulls updates from the server, adds and removes each kind of record, and handles post
 * files. Reads return plain lists; changes are void calls, apart from AddConversation, which
 * returns the new IConversation, and SendConversationToServer, which returns a bool. File work is
 * asynchronous: SendFile takes a FilePathApp, DownloadConversationPostFile yields a bool, and
 * GetLocalFilePath maps a post to a FilePathApp.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IMessagingClient
    {
        System.Guid MessagingClientID { get; }
        List<IConversation> Conversations ();
        void GetUpdatesForConversation (System.Guid conversationID);
        void GetConversationsFromServer (bool allConversations);
        
        IConversation AddConversation (string description);
        bool SendConversationToServer (IConversation conversation);
        /// <summary>
        /// Unsent text is read and written per conversation here, while
        /// IConversationRepository.GetUnsentText and SetUnsentText take the conversation ID
        /// instead.
        /// </summary>
        string GetConversationUnsentText (IConversation conversation);
        void SetConversationUnsentText (IConversation conversation, string unsentText);

        List<IConversationPost> ConversationPosts (IConversation conversation, bool includeDeleted);
        void GetConversationPostsFromServer (IConversation conversation);
        void AddPost (IConversation conversation, string postText, string sha1Checksum, long fileSize, string fileName);
        void EditPost (IConversationPost conversationPost, string postText);
        void RemovePost (IConversationPost conversationPost);
        /// <summary>
        /// The caller supplies the list of posts to mark as read.
        /// </summary>
        void SetConversationPostsToRead (IConversation conversation, List<IConversationPost> unReadConversationPosts);

        List<IConversationUser> ConversationUsers (IConversation conversation);
        /// <summary>
        /// The FullName parameter is capitalised, unlike most parameters, so named arguments must
        /// use that exact spelling.
        /// </summary>
        void AddUserToConversation (IConversation conversation, System.Guid contactID, string FullName);
        void RemoveUserFromConversation (IConversation conversation, IConversationUser conversationUser);
        /// <summary>
        /// Removals of users, tags and shares each have two overloads: one taking the record object
        /// and one taking only its ID.
        /// </summary>
        void RemoveUserFromConversation (IConversation conversation, System.Guid contactID);

        List<IConversationTag> ConversationTags  (IConversation conversation);
        void AddConversationTag (IConversation conversation, System.Guid rowID, string rowType, string description);
        void RemoveTagFromConversation (IConversation conversation, IConversationTag conversationTag);
        /// <summary>
        /// The ID overload takes rowID without rowType, although AddConversationTag records both.
        /// </summary>
        void RemoveTagFromConversation (IConversation conversation, System.Guid rowID);

        List<IConversationShare> ConversationShares (IConversation conversation);
        /// <summary>
        /// CompanyName is capitalised here as well; named arguments must match it.
        /// </summary>
        void AddConversationShare (IConversation conversation, System.Guid companyID, string CompanyName);
        void RemoveShareFromConversation (IConversation conversation, IConversationShare conversationShare);
        void RemoveShareFromConversation (IConversation conversation, System.Guid companyID);
        void ClearLocalDatabase ();
        void ProcessNotificationMessage (string msg);
        Task SendFile (IConversation conversation, string postText, FilePathApp filePath);
        Task<bool> DownloadConversationPostFile (IConversationPost conversationPost);
        FilePathApp GetLocalFilePath (IConversationPost conversationPost);
    }
}
