/*
 * Full topic history record: the base history properties plus fast-update row support. Every
 * member added here is marked [Ignore], and the read-only ones give the operation time as a
 * DateTime and the changed and created dates as strings.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncTopicHistory : IFileSyncTopicHistoryBase, IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>, IBaseRow_FastUpdate3, IComparable<IBaseRow_FastUpdate3>
    {
        [Ignore]
        DateTime OperationTimeStampDateTime { get; }
        
        [Ignore]
        FilePathApp FilePathApp { get; set; }

        [Ignore]
        string DateChangedString { get; }
        [Ignore]
        DateTime FileDateChanged { get; set; }

        [Ignore]
        string DateCreatedString { get; }
        [Ignore]
        DateTime DateCreated { get; set; }

        [Ignore]
        bool NewHistory { get; set; }

        [Ignore]
        bool FastInsertIgnoreMode { get; set; }
    }
}
