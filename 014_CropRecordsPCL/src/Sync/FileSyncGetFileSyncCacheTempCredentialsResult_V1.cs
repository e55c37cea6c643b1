using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// OptIn means only members marked JsonProperty are written or read. A new property without the
    /// attribute never reaches the wire.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FileSyncGetFileSyncCacheTempCredentialsResult_V1
    {
        /// <summary>
        /// Check this before using the key fields. On failure they keep their empty defaults.
        /// </summary>
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public string AccessKeyId { get; set; } = "";
        [JsonProperty]
        public string SecretAccessKey { get; set; } = "";
        [JsonProperty]
        public string SessionToken { get; set; } = "";
        /// <summary>
        /// Defaults to the moment the object is built. An instance that was never filled in
        /// therefore looks freshly expired rather than holding the minimum date.
        /// </summary>
        [JsonProperty()]
        public DateTime Expiration { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// Full DNS of an S3 Bucket, ex: S3.mybucket1.example
        /// </summary>
        [JsonProperty]
        public string BucketName { get; set; } = "";
        /// <summary>
        /// Folder on the S3 bucket
        /// </summary>
        [JsonProperty]
        public string S3FolderName { get; set; } = "";
    }
}
