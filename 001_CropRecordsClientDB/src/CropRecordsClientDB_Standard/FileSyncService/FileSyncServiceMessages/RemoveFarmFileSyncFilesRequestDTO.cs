/*
 * FarmID must be non-empty for removal to start. ClientDeviceUserID selects the file sync client.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class RemoveFarmFileSyncFilesRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;

        public Guid FarmID { get; set; } = Guid.Empty;
    }
}
