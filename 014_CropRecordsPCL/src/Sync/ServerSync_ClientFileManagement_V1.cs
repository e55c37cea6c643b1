/*
 * Holds the server's answers when a file download or upload URL is requested, each linked to a
 * file reference ID. Opt-in serialization limits the JSON to the marked members.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class GetFileDownloadURLResult
    {
        /// <summary>
        /// Both flags are set to false, which is also what bool would default to.
        /// </summary>
        [JsonProperty]
        public bool Available { get; set; } = false;

        [JsonProperty]
        public bool UseAlternate { get; set; } = false;

        /// <summary>
        /// Unlike the Guid fields, this string has no initializer, so it is null when the key is
        /// missing.
        /// </summary>
        [JsonProperty]
        public string FileDownloadURL { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; } = Guid.Empty;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class GetFileUploadURLResult
    {
        [JsonProperty]
        public string FileUploadURL { get; set; }

        [JsonProperty]
        public Guid FileReferenceID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid FileInstanceID { get; set; } = Guid.Empty;
    }
}
