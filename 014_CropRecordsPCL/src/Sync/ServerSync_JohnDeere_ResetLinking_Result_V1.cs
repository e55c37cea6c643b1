/*
 * Reset reply with only the echoed CompanyID and an error text; unlike the other replies here, it
 * has no Success flag.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ServerSync_JohnDeere_ResetLinking_Result_V1
    {
        [JsonProperty]
        public Guid CompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string ErrorMessage { get; set; } = "";
    }
}
