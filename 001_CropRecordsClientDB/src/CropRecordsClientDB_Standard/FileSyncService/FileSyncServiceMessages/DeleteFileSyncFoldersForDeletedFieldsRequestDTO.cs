/*
 * Names the user and the farm. An empty FarmID makes the handler start nothing.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class DeleteFileSyncFoldersForDeletedFieldsRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;

        public Guid FarmID { get; set; } = Guid.Empty;
    }
}
