/*
 * Contract for a cached file record, known by its SHA1 checksum and size. It keeps separate flag
 * sets for downloading, uploading, copying to directories and copying from directories, and each
 * set has its own in-progress and error flags.
 */
using System;
using SQLite;
using Newtonsoft.Json;
using CropRecordsPCL;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    [JsonObject(MemberSerialization.Fields)]
    public interface IFileSyncCachedFile : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>, IBaseRow_FastUpdate3, IComparable<IBaseRow_FastUpdate3>
    {
        /// <summary>
        /// Marked [Ignore], so it is not a column and is not persisted.
        /// </summary>
        [Ignore]
        bool ExistsInDatabase { get; set; }

        string SHA1Checksum { get; set; }
        bool Downloaded { get; set; }
        bool Downloading { get; set; }
        bool NeedsUploaded { get; set; }
        bool UploadError { get; set; }
        bool DownloadError { get; set; }
        bool Uploading { get; set; }
        bool Uploaded { get; set; }
        /// <summary>
        /// Each copy direction has a need flag, an in-progress flag and an error flag, matching the
        /// upload and download flags above.
        /// </summary>
        bool NeedsCopiedToDirectories { get; set; }
        bool NeedsCopiedFromDirectories { get; set; }
        bool CopyingToDirectories { get; set; }
        bool CopyingFromDirectories { get; set; }
        bool CopyToDirectoriesError { get; set; }
        bool CopyFromDirectoriesError { get; set; }
        long FileSize { get; set; }

        Task Save();
        Task Delete();
    }
}
