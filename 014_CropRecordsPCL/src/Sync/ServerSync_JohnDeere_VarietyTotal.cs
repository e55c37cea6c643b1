/*
 * One variety's totals: a type tag, a name, and area, total material and average material as
 * value-with-unit amounts.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_VarietyTotal
    {
        [JsonProperty]
        public string AtType { get; set; } = "UNDEFINED_ATTYPE";
        [JsonProperty]
        public string Name { get; set; } = "UNDEFINED_NAME";
        /// <summary>
        /// Each amount starts as its own new instance, so its Value reads double.MaxValue and its
        /// units read UNDEFINED_UNITS until the JSON fills them.
        /// </summary>
        [JsonProperty]
        public ServerSync_JohnDeere_ValueWithUnit Area { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty]
        public ServerSync_JohnDeere_ValueWithUnit TotalMaterial { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty]
        public ServerSync_JohnDeere_ValueWithUnit AverageMaterial { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
    }
}
