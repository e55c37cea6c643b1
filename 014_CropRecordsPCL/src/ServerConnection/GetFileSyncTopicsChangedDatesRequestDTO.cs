/*
 * Changed-date request and result: topic IDs go out, and FileSyncTopicChangedDate_V1 entries come
 * back with an Errors flag and a message; both lists start empty.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetFileSyncTopicsChangedDatesRequestDTO
    {
        public List<Guid> FileSyncTopicIDs { get; set; } = new List<Guid>();
    }

    public class GetFileSyncTopicsChangedDatesResultDTO
    {
        public bool Errors { get; set; }

        public List<FileSyncTopicChangedDate_V1> TopicsChangedDates { get; set; } = new List<FileSyncTopicChangedDate_V1>();

        public string ErrorMessage { get; set; } = "";
    }
}
