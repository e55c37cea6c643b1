/*
 * Keeps two read-write long tick values, one for conversations and one for posts.
 */
namespace CropRecordsPCL.Models.Messaging
{
    public interface IMessagingSettingsRepository
    {
        long ConversationsTicks { get; set; }
        long PostsTicks { get; set; }
    }
}
