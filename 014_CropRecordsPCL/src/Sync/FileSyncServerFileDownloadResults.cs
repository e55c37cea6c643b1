/*
 * Download reply types: the opt-in JSON result gives a path and source type, and a plain holder
 * pairs a path with a SHA-1 checksum.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// Property names are lowercase, so default serialization of this type writes them in that
    /// exact case.
    /// </summary>
    public class DownloadPathAndCheckSum
    {
        public string downloadPath { get; set; } = "";

        public string sha1checksum { get; set; } = "";
    }

    /// <summary>
    /// Success defaults to false, so a reply body that omits it reads as a failure.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncFileDownloadRequestResult_V1
    {
        [JsonProperty]
        public bool Success { get; set; }

        [JsonProperty]
        public string FileDownloadPath { get; set; } = "";

        [JsonProperty]
        public string FileSourceType { get; set; } = "";
    }
}
