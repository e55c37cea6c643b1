/*
 * Exposes a single parameterless void NotifyApp call for the app side to implement.
 */
namespace CropRecordsPCL.Models.Messaging
{
    public interface IMessagingApp
    {
        void NotifyApp ();
    }
}
