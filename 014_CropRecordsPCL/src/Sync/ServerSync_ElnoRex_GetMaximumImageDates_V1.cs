/*
 * Asks for the latest image times across all field and crop pairs. The request has no members, so
 * it serializes as {}. The result returns a Success flag and a list of rows.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetMaximumImageDates_Request_V1
    {

    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_GetMaximumImageDates_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; }
        [JsonProperty]
        public List<ServerSync_ElnoRex_FieldCropMaximumImageDate_Result_V1> ElnoRexFieldCropMaximumImageDates { get; set; } = new List<ServerSync_ElnoRex_FieldCropMaximumImageDate_Result_V1>();
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_ElnoRex_FieldCropMaximumImageDate_Result_V1
    {
        /// <summary>
        /// Each row holds one field ID and crop name with its latest tick count, and the pair is
        /// the row's key.
        /// </summary>
        [JsonProperty]
        public long MaxLocalTimeTicks { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string CropName { get; set; } = string.Empty;
    }
}
