/*
 * One product's totals: a type tag, a carrier flag, a name, and total and average material as
 * value-with-unit amounts.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_ProductTotal
    {
        /// <summary>
        /// The UNDEFINED_ strings mark text never filled from JSON, so they stand apart from the
        /// empty-string defaults used elsewhere.
        /// </summary>
        [JsonProperty]
        public string AtType { get; set; } = "UNDEFINED_ATTYPE";
        [JsonProperty]
        public bool Carrier { get; set; } = false;
        [JsonProperty]
        public string Name { get; set; } = "UNDEFINED_NAME";
        [JsonProperty]
        public ServerSync_JohnDeere_ValueWithUnit TotalMaterial { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
        [JsonProperty]
        public ServerSync_JohnDeere_ValueWithUnit AverageMaterial { get; set; } = new ServerSync_JohnDeere_ValueWithUnit();
    }
}
