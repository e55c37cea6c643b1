/*
 * Carries one insect observation detail as opt-in JSON for sync: insect name, severity and
 * distribution strings, a creation time, and the WeedObservationID it is tied to. RowID forwards
 * to InsectObservationDetailID and is left out of the JSON.
 */
using System;
using System.Net.Http;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_InsectObservationDetail_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return InsectObservationDetailID; }
            set { InsectObservationDetailID = value; }
        }
        [JsonProperty]
        public Guid InsectObservationDetailID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid WeedObservationID { get; set; } = Guid.Empty;

        /// <summary>
        /// Stamped with the UTC time when the object is built; when JSON carrying DateCreated is
        /// deserialized, the sent value replaces this stamp.
        /// </summary>
        [JsonProperty]
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;

        [JsonProperty]
        public string Severity { get; set; } = "";

        [JsonProperty]
        public string Distribution { get; set; } = "";

        [JsonProperty]
        public string InsectName { get; set; } = "";
    }
}
