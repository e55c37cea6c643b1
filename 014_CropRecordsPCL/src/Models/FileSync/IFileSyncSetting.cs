/*
 * Contract for the file sync settings record. It holds enable, activate and auto-sync switches, a
 * long storage limit and sync interval, and caching and old-file options. It also holds parallel
 * upload and download counts, the default filter type, and topic types and selection.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncSetting
    {
        bool Enabled { get; set; }
        bool MinimizeCaching { get; set; }

        [PrimaryKey]
        Guid FileSyncSettingID { get; set; }

        long MaxStorage { get; set; }
        
        [Ignore]
        bool ExistsInDatabase { get; set; }

        bool AutoSync { get; set; }

        long AutoSyncInterval { get; set; }

        bool UseOldFiles { get; set; }

        bool Activated { get; set; }

        /// <summary>
        /// Upload and download concurrency are set separately, as ints.
        /// </summary>
        int NumberOfParallelUploads { get; set; }

        int NumberOfParallelDownloads { get; set; }

        string DefaultFilterType { get; set; }

        bool DefaultFiltersCreated { get; set; }

        List<String> TopicTypes { get; set; }

        string TopicSelection { get; set; }

        Task Save();

        Task Delete();
    }
}
