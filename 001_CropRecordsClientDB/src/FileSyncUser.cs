/*
 * One saved file-sync user: its IDs and local application data folder.
 */
using System;

namespace CropRecordsClientDB
{
    public class FileSyncUser
    {
        public Guid ClientDeviceUserID = Guid.Empty;
        public Guid ClientDeviceID = Guid.Empty;
        public string LocalApplicationDataFolder = "";
    }

}
