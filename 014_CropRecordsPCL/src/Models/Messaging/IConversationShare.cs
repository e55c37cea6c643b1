/*
 * A share of a conversation with a company, keyed by conversation and company IDs, with the
 * company name, deleted and unsent flags, change ticks and self-persistence methods.
 */
namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationShare
    {
        System.Guid ConversationID { get; set; }
        System.Guid CompanyID { get; set; }
        string CompanyName { get; set; }
        bool Deleted { get; set; }
        long DateChangedTicks { get; set; }
        bool Unsent { get; set; }
        bool ExistsInDatabase { get; set; }
        void Save ();
        void Delete ();
        bool Reload ();
    }
}
