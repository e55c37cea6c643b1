/*
 * Contract for a stored folder constant: a name mapped to a FilePathApp value under a Guid key,
 * with Save and Delete.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncFolderConstant
    {
        [PrimaryKey]
        [Column("FileSyncFolderConstantID")]
        Guid FileSyncFolderConstantID { get; set; }

        string FolderConstantName { get; set; }

        /// <summary>
        /// Unlike the other FilePathApp members in this namespace, this one has no [Ignore]
        /// attribute.
        /// </summary>
        FilePathApp FolderConstantValue { get; set; }

        [Ignore]
        bool ExistsInDatabase { get; set; }

        Task Save();
        Task Delete();
    }
}
