/*
 * True once the restart batch file has been launched.
 */
namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class RestartServiceResultDTO
    {
        public bool Succeeded { get; set; }
    }
}
