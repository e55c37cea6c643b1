/*
 * Each row marks one directory, stored as a path relative to its topic, as excluded for the topic
 * given by FileSyncTopicID.
 */
using System;
using SQLite;

namespace CropRecordsPCL.Models.FileSync
{
    [Table("FileSyncTopicDirectoryExclusion")]
    public class FileSyncTopicDirectoryExclusion
    {
        [PrimaryKey, AutoIncrement]
        public int FileSyncTopicDirectoryExclusionID { get; set; }
        /// <summary>
        /// Indexed so that a topic's exclusions can be looked up by topic ID.
        /// </summary>
        [Indexed]
        public Guid FileSyncTopicID { get; set; }
        public string DirectoryRelativePath { get; set; }

    }
}
