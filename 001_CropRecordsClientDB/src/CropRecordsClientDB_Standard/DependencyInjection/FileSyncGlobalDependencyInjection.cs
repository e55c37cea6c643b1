using CropRecordsClientDB_Standard.Database;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.FileSyncService.FileSyncServiceMessages;
using CropRecordsPCL.AuthenticationTokens;

namespace CropRecordsClientDB_Standard.DependencyInjection
{
    /// <summary>
    /// Holds no state or members; the empty constructor is its only content.
    /// </summary>
    public class FileSyncGlobalDependencyInjection
    {
        public FileSyncGlobalDependencyInjection() { }

    }
}
