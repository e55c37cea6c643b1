/*
 * Defines the result list of image processing entries. Each entry joins the image, farm and field
 * IDs, coordinates, storage bucket and path, zone, crop, spacing, file size, GPS accuracy, the
 * names, three time values, the result JSON and the model type. The time fields have initializers
 * that read the clock when the object is built, so a new row is stamped without any extra step.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetImageProcessingResults_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> ImageProcessingResults { get; set; } = new List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_ImageProcessingResults_Result_V1
    {
        [JsonProperty]
        public Guid ElnoRexImageID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public double Latitude { get; set; }
        [JsonProperty]
        public double Longitude { get; set; }

        [JsonProperty]
        public string BucketName { get; set; } = "";
        [JsonProperty]
        public string ImagePath { get; set; } = "";
        [JsonProperty]
        public string SwatZone { get; set; } = "";
        [JsonProperty]
        public string Crop { get; set; } = "";
        [JsonProperty]
        public int ImageSpacing { get; set; }
        /// <summary>
        /// This is an int, so it can hold at most 2,147,483,647, roughly 2 GB.
        /// </summary>
        [JsonProperty]
        public int FileSize { get; set; }
        [JsonProperty]
        public double GpsAccuracy { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null unless the JSON supplies it. ElnorexName below is a
        /// separate JSON key that defaults to empty.
        /// </summary>
        [JsonProperty]
        public string ElnoRexName { get; set; }
        /// <summary>
        /// This runs once for each new instance, and because Newtonsoft.Json builds the object
        /// before filling it, a missing key keeps the time of deserialization.
        /// </summary>
        [JsonProperty]
        public long SystemTimeTicks { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// DateTime.UtcNow gives a value of Kind Utc, the same moment as SystemTimeTicks but stored
        /// as a DateTime.
        /// </summary>
        [JsonProperty]
        public DateTime TimeStamp { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// This reads the local clock. At UTC-6, for example, the value is 6 × 36,000,000,000 =
        /// 216,000,000,000 ticks below SystemTimeTicks.
        /// </summary>
        [JsonProperty]
        public long LocalTimeTicks { get; set; } = DateTime.Now.Ticks;
        [JsonProperty]
        public string ResultJson { get; set; } = "";
        /// <summary>
        /// Starts as string.Empty, so the value is never null when the key is missing.
        /// </summary>
        [JsonProperty]
        public string AiModelType { get; set; } = string.Empty;
        [JsonProperty]
        public string ElnorexName { get; set; } = string.Empty;
    }
}
