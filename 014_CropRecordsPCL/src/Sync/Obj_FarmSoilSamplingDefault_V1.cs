/*
 * Holds a farm's default soil-sampling settings as an unparsed JSON string plus a version string
 * for sync; with OptIn serialization only the JsonProperty members travel, so RowID and
 * ExistsInDatabase stay local.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FarmSoilSamplingDefault_V1 : ISyncObject
    {
        public Guid RowID { get { return FarmSoilSamplingDefaultID; } set { FarmSoilSamplingDefaultID = value; } }
        public bool ExistsInDatabase { get; set; }
        [JsonProperty]
        public Guid FarmSoilSamplingDefaultID { get; set; } = Guid.Empty;
        [JsonProperty]
        public Guid FarmID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string DefaultSettingsJson { get; set; } = "";
        [JsonProperty]
        public string JsonVersion { get; set; } = "";
    }
}
