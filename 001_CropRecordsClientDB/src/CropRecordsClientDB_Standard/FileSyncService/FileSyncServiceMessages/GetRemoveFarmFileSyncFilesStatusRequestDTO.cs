/*
 * Names the user whose client is searched and the remove request ID returned earlier.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class GetRemoveFarmFileSyncFilesStatusRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;

        public Guid RequestID { get; set; } = Guid.Empty;
    }
}
