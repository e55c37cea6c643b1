/*
 * Holds an ExecutingDirectory that the restart handler does not read.
 */
namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class RestartServiceRequestDTO
    {
        public string ExecutingDirectory { get; set; } = "";
    }
}
