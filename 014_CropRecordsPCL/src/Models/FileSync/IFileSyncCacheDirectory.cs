/*
 * Contract for a stored cache directory record: a path and a SortOrder, keyed by a Guid, with its
 * own Save and Delete.
 */
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncCacheDirectory
    {
        long SortOrder { get; set; }

        [PrimaryKey]
        [Column("FileSyncCacheDirectoryID")]
        System.Guid FileSyncCacheDirectoryID { get; set; }
        
        /// <summary>
        /// The [Ignore] attribute keeps this flag out of the SQLite table, so it exists only in
        /// memory.
        /// </summary>
        [Ignore]
        bool ExistsInDatabase { get; set; }

        string DirectoryPath { get; set; }

        Task Save();

        Task Delete();
    }
}
