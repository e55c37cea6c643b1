/*
 * Submit and result types for topic archive changes. A request holds a list of change requests,
 * and the result holds an overall Success and ErrorMessage plus one result per change. None of
 * these types carries JSON attributes, so any serializer sees all their public properties.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Overall outcome; the per-change outcomes are in results.
    /// </summary>
    public class FileSyncSubmitTopicArchiveChangesResult_V1
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";

        /// <summary>
        /// Lowercase name, unlike its sibling properties; it starts as an empty list.
        /// </summary>
        public List<FileSyncTopicArchiveChangeResult_V1> results { get; set; } = new List<FileSyncTopicArchiveChangeResult_V1>();

        public FileSyncSubmitTopicArchiveChangesResult_V1()
        {
        }
    }

    public class FileSyncSubmitTopicArchiveChangesRequest_V1
    {
        public List<FileSyncTopicArchiveChangeRequest_V1> Requests { get; set; } = new List<FileSyncTopicArchiveChangeRequest_V1>();
    }

    /// <summary>
    /// A per-change result has three separate flags, Success, ChangeNotRequired and Error, all
    /// false by default. A reader should test each one and not infer one from another.
    /// </summary>
    public class FileSyncTopicArchiveChangeResult_V1
    {
        public bool Success { get; set; }

        public bool ChangeNotRequired { get; set; }

        public bool Error { get; set; }

        /// <summary>
        /// Uses the same property name as the ID on FileSyncTopicArchiveChangeRequest_V1.
        /// </summary>
        public Guid FileSyncTopicArchiveChangeID { get; set; } = Guid.Empty;

        public string ErrorMessage { get; set; } = "";

        public Guid FileSyncArchiveHistoryID { get; set; } = Guid.Empty;

        public Guid FileSyncTopicID { get; set; } = Guid.Empty;

        /// <summary>
        /// Archive history entries returned with this result, empty unless filled.
        /// </summary>
        public List<FileSyncArchiveHistoryEntry_V1> Histories { get; set; } = new List<FileSyncArchiveHistoryEntry_V1>();

        public FileSyncTopicArchiveChangeResult_V1()
        {
        }

    }
}
