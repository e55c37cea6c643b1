/*
 * Names the device, user and local application data folder to register. The IDs default to
 * Guid.Empty and the folder to an empty string.
 */
using System;

namespace CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages
{
    public class RegisterIPCClientRequestDTO
    {
        public Guid ClientDeviceID { get; set; } = Guid.Empty;

        public Guid ClientDeviceUserID { get; set; } = Guid.Empty;

        public string LocalApplicationDataFolder { get; set; } = "";
    }
}
