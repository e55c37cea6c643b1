/*
 * Reply payload. The handler never sets Success, so it stays false.
 */
namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class FileSyncDirectoryOrFileResultDTO
    {
        public bool Success { get; set; }
    }
}
