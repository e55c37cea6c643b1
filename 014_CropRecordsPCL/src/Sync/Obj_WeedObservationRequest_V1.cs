/*
 * Carries one weed observation request as opt-in JSON for sync: the field work order it belongs
 * to, a request type, notes and a description. RowID forwards to WeedObservationRequestID and is
 * not serialized; the constructor sets every property to Guid.Empty or "".
 */
using System;
using System.Net.Http;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedObservationRequest_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return WeedObservationRequestID; }
            set { WeedObservationRequestID = value; }
        }
        [JsonProperty]
        public Guid WeedObservationRequestID { get; set; }

        [JsonProperty]
        public Guid FieldWorkOrderID { get; set; }

        [JsonProperty]
        public string Notes { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public string WeedObservationRequestType { get; set; }

        /// <summary>
        /// Gives both ids Guid.Empty and all three strings "", so a fresh request has no null text
        /// and no linked work order.
        /// </summary>
        public Obj_WeedObservationRequest_V1()
        {
            WeedObservationRequestID = Guid.Empty;
            FieldWorkOrderID = Guid.Empty;
            WeedObservationRequestType = "";
            Notes = "";
            Description = "";
        }
    }
}
