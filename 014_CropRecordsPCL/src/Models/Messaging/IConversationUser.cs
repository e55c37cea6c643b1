/*
 * A participant in a conversation, with a full name, deleted and unsent flags, change ticks and
 * self-persistence methods.
 */
using System;

namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationUser
    {
        Guid ConversationID { get; set; }

        /// <summary>
        /// UserID is marked obsolete; ContactID replaces it, and
        /// IConversationUserRepository.GetByID keys on ContactID.
        /// </summary>
        [Obsolete("Deprecated, moving to ContactID")]
        Guid UserID { get; set; }
        Guid ContactID { get; set; }
        string FullName { get; set; }
        bool Deleted { get; set; }
        long DateChangedTicks { get; set; }
        bool ExistsInDatabase { get; set; }
        void Save();
        void Delete();
        bool Unsent { get; set; }
        bool Reload();
    }
}
