/*
 * Contract for the saved sync status. It holds long timestamps for the last client device change
 * and for the last sync start and completion. It also holds an old sync directory name and a flag
 * for deleting files from that directory.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncSavedStatus
    {
        Guid FileSyncSavedStatusID { get; set; }
        
        [Ignore]
        bool ExistsInDatabase { get; set; }

        long LastClientDeviceChangedTimeStamp { get; set; }
        long LastSyncCompletedTimeStamp { get; set; }
        long LastSyncStartedTimeStamp { get; set; }

        string OldFileSyncDirectoryName { get; set; }
        bool DeleteFilesFromOldFileSyncDirectory { get; set; }

        Task Save();
        Task Delete();
    }
}
