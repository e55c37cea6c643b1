/*
 * Carries one weed observation detail as opt-in JSON for sync: weed id, name, type and stage,
 * severity and distribution, a creation time and the WeedObservationID it belongs to. RowID
 * forwards to WeedObservationDetailID and is left out of the JSON. The constructor gives every
 * property a starting value, so a fresh detail has no null strings.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedObservationDetail_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return WeedObservationDetailID; }
            set { WeedObservationDetailID = value; }
        }
        [JsonProperty]
        public Guid WeedObservationDetailID { get; set; }

        [JsonProperty]
        public Guid WeedObservationID { get; set; }

        /// <summary>
        /// Set to the UTC construction time by the constructor; a DateCreated value in incoming
        /// JSON replaces it.
        /// </summary>
        [JsonProperty]
        public DateTime DateCreated { get; set; }

        [JsonProperty]
        public string WeedStage { get; set; }

        [JsonProperty]
        public string Severity { get; set; }

        [JsonProperty]
        public Guid WeedID { get; set; }

        [JsonProperty]
        public string Distribution { get; set; }

        [JsonProperty]
        public string WeedName { get; set; }

        [JsonProperty]
        public string WeedType { get; set; }

        /// <summary>
        /// Ids start at Guid.Empty and every string at "", so a detail built but not filled in
        /// serializes with empty text rather than nulls.
        /// </summary>
        public Obj_WeedObservationDetail_V1()
        {
            WeedObservationDetailID = Guid.Empty;
            WeedObservationID = Guid.Empty;
            DateCreated = DateTime.UtcNow;
            Severity = "";
            WeedType = "";
            WeedStage = "";
            WeedName = "";
            WeedID = Guid.Empty;
            Distribution = "";
        }
    }
}
