/*
 * Adds an in-memory contact name, an existence flag, and Save and Delete to the plain history
 * properties.
 */
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncTopicHistoryBase : IFileSyncTopicHistoryProperties
    {
        [Ignore]
        string ContactName { get; set; }

        Task Save();
        Task Delete();

        [Ignore]
        bool ExistsInDatabase { get; set; }
    }
}
