/*
 * Holds one saved variable-rate yield default for a contact, with its settings as a JSON string
 * and a version tag, serialized with Json.NET for sync. RowID is an unserialized alias for
 * VariableRateYieldDefaultID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VariableRateYieldDefault_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VariableRateYieldDefaultID; }
            set { VariableRateYieldDefaultID = value; }
        }

        [JsonProperty]
        public Guid VariableRateYieldDefaultID { get; set; }
        [JsonProperty]
        public Guid ContactID { get; set; }
        [JsonProperty]
        public long SortOrder { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string YieldDefaultVersion { get; set; }
        [JsonProperty]
        public string YieldDefaultJSON { get; set; }

        public Obj_VariableRateYieldDefault_V1()
        {
            VariableRateYieldDefaultID = Guid.Empty;
            ContactID = Guid.Empty;
            // SortOrder starts at the UTC tick count, so a default built a second later sorts
            // 10,000,000 higher. An ascending sort therefore follows creation order unless the
            // value is set.
            SortOrder = DateTime.UtcNow.Ticks;
            Description = "";
            YieldDefaultVersion = "";
            YieldDefaultJSON = "";

        }
    }
}
