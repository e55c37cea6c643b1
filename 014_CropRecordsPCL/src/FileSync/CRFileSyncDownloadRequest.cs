/*
 * Records one file download: which file it is, where it goes, whether it succeeded, and start and
 * end stamps for the whole request and for the availability check, download and
 * copy-to-directories phases. Serialization is opt-in, so only members marked JsonProperty are
 * written. The destination appears through its string form and the cached file only through its
 * size. Each phase's milliseconds value is derived from its pair of stamps, with DateTime.MinValue
 * meaning "not set".
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Newtonsoft.Json;
namespace CropRecordsPCL.FileSync;

[JsonObject(MemberSerialization.OptIn)]
public class CRFileSyncDownloadRequest {
    [JsonProperty]
    public Guid CRFileSyncDownloadRequestID { get; } = Guid.NewGuid();

    [JsonProperty]
    public string FileIdentifier { get; set; } = "";

    [JsonProperty]
    public string? DestinationFilePath1
    {
        get
        {
            // The FilePathApp property itself is not serialized, so this string form is what
            // appears in the JSON. It starts from an empty path rather than null.
            return DestinationFilePath.ToString();

        }
    }

    public FilePathApp DestinationFilePath { get; set; } = new FilePathApp("");

    [JsonProperty]
    public bool Success { get; set; }
    /// <summary>
    /// This has no default. It must be assigned before FileSize is read or the object is
    /// serialized, because FileSize reads through it.
    /// </summary>
    public IFileSyncCachedFile fileSyncCachedFile { get; set; }
    [JsonProperty]
    public long FileSize { get { return fileSyncCachedFile.FileSize; } }

    [JsonProperty]
    public Exception? Exception { get; set; }

    public List<IBaseRow_FastUpdate3> fastUpdates { get; set; } = [];

    [JsonProperty]
    public double TotalMilliseconds {
        get {
            if (StartTimeStamp != DateTime.MinValue && EndTimeStamp != DateTime.MinValue) {
                return (EndTimeStamp - StartTimeStamp).TotalMilliseconds;
            }
            if (StartTimeStamp != DateTime.MinValue) {
                return -1.0 * (DateTime.UtcNow - StartTimeStamp).TotalMilliseconds;
            }
            return 0;
        }
    }

    [JsonProperty]
    public string Sha1CheckSum { get; set; } = "";

    [JsonProperty]
    public bool NeedsDownloaded { get; set; }

    [JsonProperty]
    public DateTime StartTimeStamp { get; } = DateTime.UtcNow;
    [JsonProperty]
    public DateTime EndTimeStamp { get; set; } = DateTime.MinValue;

    [JsonProperty]
    public DateTime DownloadStartTimeStamp { get; set; } = DateTime.MinValue;
    [JsonProperty]
    public DateTime DownloadEndTimeStamp { get; set; } = DateTime.MinValue;

    [JsonProperty]
    public string DownloadStatus { get; set; } = "";

    [JsonProperty]
    public double DownloadMilliseconds {
        get {
            if (DownloadStartTimeStamp != DateTime.MinValue && DownloadEndTimeStamp != DateTime.MinValue) {
                return (DownloadEndTimeStamp - DownloadStartTimeStamp).TotalMilliseconds;
            }
            if (DownloadStartTimeStamp != DateTime.MinValue) {
                return -1.0 * (DateTime.UtcNow - DownloadStartTimeStamp).TotalMilliseconds;
            }
            return 0;
        }
    }

    [JsonProperty]
    public DateTime AskServerIfFileIsAvailableStartTimeStamp { get; set; } = DateTime.MinValue;
    [JsonProperty]
    public DateTime AskServerIfFileIsAvailableEndTimeStamp { get; set; } = DateTime.MinValue;
    [JsonProperty]
    public string AskServerIfFileIsAvailableStatus { get; set; } = "";
    [JsonProperty]
    public double AskServerIfFileIsAvailableMilliseconds {
        get {
            if (AskServerIfFileIsAvailableStartTimeStamp != DateTime.MinValue && AskServerIfFileIsAvailableEndTimeStamp != DateTime.MinValue) {
                return (AskServerIfFileIsAvailableEndTimeStamp - AskServerIfFileIsAvailableStartTimeStamp).TotalMilliseconds;
            }
            if (AskServerIfFileIsAvailableStartTimeStamp != DateTime.MinValue) {
                return -1.0 * (DateTime.UtcNow - AskServerIfFileIsAvailableStartTimeStamp).TotalMilliseconds;
            }
            return 0;
        }
    }

    [JsonProperty]
    public DateTime CopyToDirectoriesStartTimeStamp { get; set; } = DateTime.MinValue;
    [JsonProperty]
    public DateTime CopyToDirectoriesEndTimeStamp { get; set; } = DateTime.MinValue;
    [JsonProperty]
    public double CopyToDirectoriesMilliseconds {
        get {
            if (CopyToDirectoriesStartTimeStamp != DateTime.MinValue && CopyToDirectoriesEndTimeStamp != DateTime.MinValue) {
                return (CopyToDirectoriesEndTimeStamp - CopyToDirectoriesStartTimeStamp).TotalMilliseconds;
            }
            if (CopyToDirectoriesStartTimeStamp != DateTime.MinValue) {
                return -1.0 * (DateTime.UtcNow - CopyToDirectoriesStartTimeStamp).TotalMilliseconds;
            }
            return 0;
        }
    }

    [JsonProperty]
    public bool Finished { get; set; } = false;
}
