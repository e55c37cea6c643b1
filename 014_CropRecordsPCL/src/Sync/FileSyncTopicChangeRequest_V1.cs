using System;
using Newtonsoft.Json;
using CropRecordsPCL.Models.FileSync;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncTopicChangeRequest_V1
    {
        /// <summary>
        /// A fresh ID per new instance, echoed back as
        /// FileSyncTopicChangeResult_V1.FileSyncTopicChangeID.
        /// </summary>
        [JsonProperty]
        public Guid FileSyncTopicChangeID { get; set; } = Guid.NewGuid();

        [JsonProperty]
        public Guid FileSyncTopicID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string FileName { get; set; } = "";

        [JsonProperty]
        public string FilePath { get; set; } = "";

        //Date when the contents last changed (NTFS Dates, Epoch format)
        [JsonProperty]
        public long DateChanged { get; set; }

        //Date created (NTFS Dates, NOT Epoch format. Usually always the same as DateChanged)
        [JsonProperty]
        public long DateCreated { get; set; }

        /// <summary>
        /// Size in bytes. It is 0 for an object that was never filled in.
        /// </summary>
        [JsonProperty]
        public long FileSize { get; set; }

        [JsonProperty]
        public string SHA1Checksum { get; set; } = "";

        //Most important flag is delete flag
        [JsonProperty]
        public bool Delete { get; set; }

        [JsonProperty]
        public bool IsDirectory { get; set; }

        /// <summary>
        /// The history entry this change was made against. Guid.Empty means the device has no
        /// earlier history for the file.
        /// </summary>
        [JsonProperty]
        public Guid PreviousHistoryID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid OpGroup { get; set; } = Guid.Empty;

        [JsonProperty]
        public string OpDiagnostics { get; set; } = "";

        /// <summary>
        /// Has no JsonProperty under OptIn, so it is never sent or received. It stays local to the
        /// device.
        /// </summary>
        public IFileSyncFile? fileSyncFile { get; set; }
    }
}
