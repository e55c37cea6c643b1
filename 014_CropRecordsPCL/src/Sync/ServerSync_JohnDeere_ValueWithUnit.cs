/*
 * A typed amount made of a type tag, a numeric value and its units.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_ValueWithUnit
    {
        [JsonProperty]
        public string AtType { get; set; } = "UNDEFINED_ATTYPE";
        /// <summary>
        /// Defaults to double.MaxValue, so a missing value added into a sum would swamp it instead
        /// of adding zero.
        /// </summary>
        [JsonProperty]
        public double Value { get; set; } = double.MaxValue;
        [JsonProperty]
        public string Units { get; set; } = "UNDEFINED_UNITS";
    }
}
