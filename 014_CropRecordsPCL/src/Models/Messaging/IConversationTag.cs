/*
 * Tags a conversation with a row reference made of RowID and RowType plus a description, with
 * deleted and unsent flags, change ticks and self-persistence methods.
 */
namespace CropRecordsPCL.Models.Messaging
{
    public interface IConversationTag
    {
        System.Guid ConversationID { get; set; }
        System.Guid RowID { get; set; }
        string RowType { get; set; }
        string Description { get; set; }
        bool Deleted { get; set; }
        bool Unsent { get; set; }
        long DateChangedTicks { get; set; }
        bool ExistsInDatabase { get; set; }
        void Save ();
        void Delete ();
        bool Reload ();
    }
}
