/*
 * Status reply giving success, the company, whether its token is valid, a token expiry string and
 * an error message.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_GetStatus_Result_V1
    {
        [JsonProperty]
        public bool Success { get; set; } = false;
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to true while Success defaults to false, so a reply missing this key reads as a
        /// valid token.
        /// </summary>
        [JsonProperty]
        public bool ValidToken { get; set; } = true;
        [JsonProperty]
        public string TokenExpiry { get; set; } = "";
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
