/*
 * Speed test download setup. The request gives a device ID and how many paths it wants, and the
 * reply gives a list of file paths, each with a checksum.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncSpeedTestDownloadPaths_Request_v1
    {
        //DTO object
        [JsonProperty]
        public Guid ClientDeviceID { get; set; } = Guid.Empty;

        /// <summary>
        /// Defaults to 1, so a request built without setting it asks for a single path, and a JSON
        /// body without NumPaths deserializes to 1 as well.
        /// </summary>
        [JsonProperty]
        public int NumPaths { get; set; } = 1;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncSpeedTestDownloadPaths_Request_Result_v1
    {
        //DTO object
        [JsonProperty]
        public bool Errors { get; set; }
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
        /// <summary>
        /// One entry per path returned; this can hold fewer than NumPaths when the server sends
        /// fewer.
        /// </summary>
        [JsonProperty]
        public List<FileSync_GetFileSyncSpeedTestDownloadPaths_PathAndCheckSum> DownloadPaths { get; set; } = new List<FileSync_GetFileSyncSpeedTestDownloadPaths_PathAndCheckSum>();
    }

    /// <summary>
    /// Pairs a file path with the checksum the downloaded content can be compared against.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSync_GetFileSyncSpeedTestDownloadPaths_PathAndCheckSum
    {
        [JsonProperty]
        public string FilePath { get; set; } = "";

        [JsonProperty]
        public string Checksum { get; set; } = "";
    }
}
