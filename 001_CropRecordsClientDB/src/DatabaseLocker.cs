/*
 * Empty class; DeviceSettingsDB locks on its Type object around solution-folder writes.
 */
using CropRecordsClientDB.Models.FileSync;

namespace CropRecordsClientDB
{
    class DatabaseLocker
    {
        public DatabaseLocker()
        {
        }
    }
}
