/*
 * Result that carries the share link, read from the JSON property shareLink.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminDownloadSwatGraphParquetResultDTO
    {
        [JsonProperty("shareLink")]
        public string ShareLink { get; set; } = "";
    }
}
