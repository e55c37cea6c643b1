/*
 * Contract for a stored sync rule: a type string and a details string under a Guid key, plus a
 * Locked flag, with Save and Delete.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncRule
    {
        [PrimaryKey]
        Guid FileSyncRuleID { get; set; }

        [Ignore]
        bool ExistsInDatabase { get; set; }

        string FileSyncRuleType { get; set; }
        
        string FileSyncRuleDetails { get; set; }

        bool Locked { get; set; }

        Task Save();
        Task Delete();
    }
}
