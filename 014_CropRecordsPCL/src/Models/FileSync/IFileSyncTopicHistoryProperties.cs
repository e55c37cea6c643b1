/*
 * Plain properties of one topic history entry: the operation with its timestamp and group, the
 * file name, path, checksum, size, dates as ticks, directory and active flags, and the contact.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncTopicHistoryProperties
    {
        Guid FileSyncTopicHistoryID { get; set; }
        Guid FileSyncTopicID { get; set; }
        string Operation { get; set; }
        long OpTimeStamp { get; set; }
        Guid OpGroup { get; set; }
        string FileName { get; set; }
        string FilePath { get; set; }
        string SHA1Checksum { get; set; }
        bool Active { get; set; }
        long DateChangedTicks { get; set; }
        long DateCreatedTicks { get; set; }
        /// <summary>
        /// Holds the ID of an earlier history record, so entries can be chained back through it.
        /// </summary>
        Guid PreviousFileSyncTopicHistoryID { get; set; }
        long FileSize { get; set; }
        bool IsDirectory { get; set; }
        Guid ContactID { get; set; }
    }
}
