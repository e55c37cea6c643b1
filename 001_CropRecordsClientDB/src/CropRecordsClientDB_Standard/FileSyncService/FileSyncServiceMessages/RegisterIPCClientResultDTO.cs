/*
 * True only when RegisterIPCClient returned true without throwing.
 */
namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class RegisterIPCClientResultDTO
    {
        public bool Succeeded { get; set; }
    }
}
