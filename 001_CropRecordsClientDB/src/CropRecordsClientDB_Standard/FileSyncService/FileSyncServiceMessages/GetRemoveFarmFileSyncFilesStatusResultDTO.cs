/*
 * Holds the remove-files status. It stays at its default when the request ID is unknown.
 */
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class GetRemoveFarmFileSyncFilesStatusResultDTO
    {
        public RemoveFiles_Status_Struct Result { get; set; }
    }
}
