/*
 * Asks for the latest image time for one farm, field and crop name, and receives a Success flag
 * and a tick count.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetMaximumImageDate_Request_V1
    {
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string CropName { get; set; } = string.Empty;
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetMaximumImageDate_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
        /// <summary>
        /// Stays 0 (zero ticks, the smallest DateTime) when the response omits it.
        /// </summary>
        [JsonProperty]
        public long LocalTimeTicks { get; set; }
    }
}
