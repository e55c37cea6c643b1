using System;
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Invoices;

namespace CropRecordsPCL.Models.FileSync
{
    /// <summary>
    /// Adds ignored runtime state to the stored topic fields; none of these flags are saved.
    /// </summary>
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncTopic: IFileSyncTopicBase, IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>, IBaseRow_FastUpdate3, IComparable<IBaseRow_FastUpdate3>
    {
        /// <summary>
        /// If a FileSyncTopic is not locked, it means that it is a FileSyncTopic that was created before FCR 3.0
        /// </summary>
        [Ignore]
        bool Locked { get; set; }
        /// <summary>
        /// The permission flags are in-memory values and are not stored.
        /// </summary>
        [Ignore]
        bool CanRead { get; set; }
        [Ignore]
        bool CanWrite { get; set; }
        [Ignore]
        bool CanDelete { get; set; }
        [Ignore]
        bool IsOwner { get; set; }
        [Ignore]
        bool Active { get; set; }

        [Ignore]
        FilePathApp FolderPath { get; set; }

        /// <summary>
        /// This is the history ID of the latest history record we KNOW OF. Not necessarily the latest.
        /// </summary>
        [Ignore]
        string LastTopicHistoryVersion { get; set; }

        /// <summary>
        /// This is the history ID of the latest archive history we KNOW OF. Not necessarily the latest.
        /// </summary>
        [Ignore]
        string LastArchiveHistoryVersion { get; set; }

        [Ignore]
        bool NewTopic { get; set; }

        /// <summary>
        /// If this is TRUE it means that exclude or include filters have changed. This means that all files
        /// of the topic must be re-evaluated to see if they qualify to be downloaded based on the new filters.
        /// </summary>
        [Ignore]
        bool FiltersChanged { get; set; }

        /// <summary>
        /// The fields below describe a pending folder move and its error, if any.
        /// </summary>
        [Ignore]
        FilePathApp MoveToFolderPath { get; set; }

        [Ignore]
        string MoveToFolderErrorMessage { get; set; }

        [Ignore]
        bool MoveToFolderError { get; set; }

        /// <summary>
        /// Says whether this topic owns FolderPath.
        /// </summary>
        [Ignore]
        bool FolderPathOwner { get; set; }

    }

    /// <summary>
    /// Stored topic fields; this interface is mapped to the same FileSyncTopic table.
    /// </summary>
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncTopicBase
    {
        [PrimaryKey]
        [Column("FileSyncTopicID")]
        Guid FileSyncTopicID { get; set; }
        string Description { get; set; }
        string TopicType { get; set; }
        string ParentObjectType { get; set; }
        string FolderLocation { get; set; }

        /// <summary>
        /// ParentTopicID and PathRelativeToParent place the topic under a parent topic.
        /// </summary>
        Guid ParentTopicID { get; set; }
        string PathRelativeToParent { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        Guid FieldID { get; set; }

        /// <summary>
        /// The time of change is kept as ticks.
        /// </summary>
        long TopicChangedTicks { get; set; }

        [Ignore]
        bool ExistsInDatabase { get; set; }

        [Ignore]
        bool AvailableOnMobile { get; set; }

        [Ignore]
        bool AvailableOnDesktop { get; set; }

        [Ignore]
        bool Deactivated { get; set; }

        Task Save();

        Task Delete();

        Task<bool> Reload();
    }
}
