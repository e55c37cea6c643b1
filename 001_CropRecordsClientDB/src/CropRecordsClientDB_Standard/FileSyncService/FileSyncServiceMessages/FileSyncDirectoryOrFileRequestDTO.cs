/*
 * Holds the directory or file path to sync. It defaults to an empty string.
 */
namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class FileSyncDirectoryOrFileRequestDTO
    {
        public string Path { get; set; } = "";
    }
}
