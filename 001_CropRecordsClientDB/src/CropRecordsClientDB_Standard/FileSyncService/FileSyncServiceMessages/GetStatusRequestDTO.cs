/*
 * Names the client device user whose sync statuses are requested.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class GetStatusRequestDTO
    {
        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;
    }
}
