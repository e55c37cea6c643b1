/*
 * Newtonsoft.Json targets for a file listing. JSONjdFilesListResponse holds links, a total and the
 * file records taken from "values". Each JSONResponseFileData describes one file with its name,
 * type, times, size, flags, status, format and id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseFileData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("createdTime")]
        public DateTime CreatedTime { get; set; }
        [JsonProperty("modifiedTime")]
        public DateTime ModifiedTime { get; set; }
        /// <summary>
        /// Declared as long, so sizes beyond the int range still read.
        /// </summary>
        [JsonProperty("nativeSize")]
        public long NativeSize { get; set; }
        [JsonProperty("source")]
        public string Source { get; set; }
        [JsonProperty("transferPending")]
        public bool TransferPending { get; set; }
        /// <summary>
        /// Kept as a string, while the related "shared" flag below is a bool.
        /// </summary>
        [JsonProperty("visibleViaShare")]
        public string VisibleViaShare { get; set; }
        [JsonProperty("shared")]
        public bool Shared { get; set; }
        /// <summary>
        /// Renamed because new is a C# keyword; the JSON key stays "new".
        /// </summary>
        [JsonProperty("new")]
        public bool NewFile { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("archived")]
        public bool Archived { get; set; }
        [JsonProperty("format")]
        public string Format { get; set; }
        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }
        [JsonProperty("id")]
        public string FileID { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLink> links { get; set; }
    }

    public class JSONjdFilesListResponse
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> links { get; set; }
        [JsonProperty("total")]
        public int Total { get; set; }
        /// <summary>
        /// Read from "values"; the C# name differs from the JSON key.
        /// </summary>
        [JsonProperty("values")]
        public List<JSONResponseFileData> FileData { get; set; }
    }
}
