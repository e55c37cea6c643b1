/*
 * Reply carrying a list of statistics plus success and error fields.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetStatistics_Result_V1
    {
        /// <summary>
        /// Has no initializer, so it stays null when the key is absent; tuple element names exist
        /// only at compile time, so Json.NET writes Item1, Item2 and Item3 keys.
        /// </summary>
        [JsonProperty]
        public List<(string ID, string Description, double Value)> Statistics { get; set; }

        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
