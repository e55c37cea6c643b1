/*
 * Sync wire models: a per-object revision record sent by the client, and the server's per-object
 * result for a submitted change. Both use OptIn serialization, so only [JsonProperty] members are
 * read or written.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    #region client request models
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_Revision_V1
    {
        [JsonProperty]
        public string? ObjectType { get; set; }

        [JsonProperty]
        public int ObjectVersion { get; set; }

        [JsonProperty]
        public Guid UserID { get; set; }

        [JsonProperty]
        public Guid ClientDeviceID { get; set; }

        [JsonProperty]
        public string? DateChanged { get; set; }

        [JsonProperty]
        public string? PreviousDateChanged {  get; set; }

        [JsonProperty]
        public bool Deleted { get; set; }
    }
    #endregion

    #region server response models
    [JsonObject(MemberSerialization.OptIn)]
    public class SubmitChangeResult
    {
        [JsonProperty]
        public Guid ObjectID { get; set; } = Guid.Empty;

        /// <summary>
        /// With these defaults, a reply that omits the fields reads as ClientDateChanged "0" and
        /// Status "Failure".
        /// </summary>
        [JsonProperty]
        public string ClientDateChanged { get; set; } = "0";

        [JsonProperty]
        public string Status { get; set; } = "Failure";

        [JsonProperty]
        public string ErrorMsg { get; set; } = "";
    }

    #endregion
}
