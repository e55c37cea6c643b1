/*
 * Contract for one synced file or directory record, keyed by FileSyncFileID and linked to a topic
 * and a topic history record. The stored columns hold the checksum, the size, dates as ticks, and
 * the download, archive and obsolete flags. The path objects, the change, conflict and delete
 * states, and the diagnostics text are marked [Ignore], so they live in memory only. Both a
 * blocking Save and an async SaveAsync are offered, next to Delete and Reload.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncFile : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>, IBaseRow_FastUpdate3, IComparable<IBaseRow_FastUpdate3>
    {
        [PrimaryKey]
        [Column("FileSyncFileID")]
        Guid FileSyncFileID { get; set; }
        
        bool Obsolete { get; set; }
        bool IsDirectory { get; set; }
        bool LockDirectory { get; set; }

        bool Downloaded { get; set; }
        /// <summary>
        /// Dates are stored as long tick counts rather than DateTime, and the changed date has an
        /// extra local value.
        /// </summary>
        long FileDateChangedTicks { get; set; }
        long FileDateCreatedTicks { get; set; }
        long FileDateChangedTicksLocal { get; set; }
        string SHA1Checksum { get; set; }
        long FileSize { get; set; }
        /// <summary>
        /// FilePathApp members are not columns; FileName is the stored name.
        /// </summary>
        [Ignore]
        FilePathApp FilePath { get; set; }

        string FileName { get; set; }

        [Ignore]
        FilePathApp Folder { get; set; }

        [Ignore]
        FilePathApp ParentFolder { get; set; }

        [Ignore]
        FilePathApp RelativePath { get; set; }
        
        [Ignore]
        bool Changed { get; set; }

        [Ignore]
        bool Conflicted { get; set; }

        /// <summary>
        /// Guid links to the topic history record and to the owning topic.
        /// </summary>
        Guid FileSyncTopicHistoryID { get; set; }
        Guid FileSyncTopicID { get; set; }

        [Ignore]
        bool Deleted { get; set; }

        Guid FolderMoveID { get; set; }

        [Ignore]
        bool SyncEnabled { get; set; }

        [Ignore]
        bool Replacing { get; set; }

        [Ignore]
        bool ExistsInDatabase { get; set; }

        [Ignore]
        string OpDiagnostics { get; set; }

        bool Archived { get; set; }

        /// <summary>
        /// AutoDownload and ManualDownload are separate stored flags, so a file can carry either
        /// one, both or neither.
        /// </summary>
        bool AutoDownload { get; set; }

        bool ManualDownload { get; set; }

        /// <summary>
        /// Takes one line of text for the in-memory OpDiagnostics, which is not persisted.
        /// </summary>
        void AddLineToOpDiagnostics(string diagnostics);

        void Save();

        Task SaveAsync();

        Task Delete();

        Task<bool> Reload();
    }
}
