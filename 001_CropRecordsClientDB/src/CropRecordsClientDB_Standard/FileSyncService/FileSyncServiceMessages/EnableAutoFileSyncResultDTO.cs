/*
 * Reply payload. The handler leaves Success at its default of false.
 */
namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class EnableAutoFileSyncResultDTO
    {
        public bool Success { get; set; }
    }
}
