/*
 * Holds the header of a batch of variable-rate calculations, with the farm, the contact and the
 * creation time stored as ticks, serialized with Json.NET for sync. RowID is an unserialized alias
 * for VRCalcBatchID.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_VRCalcBatch_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return VRCalcBatchID; }
            set { VRCalcBatchID = value; }
        }

        [JsonProperty]
        public Guid VRCalcBatchID { get; set; }
        [JsonProperty]
        public Guid FarmContactID { get; set; }
        [JsonProperty]
        public long DateCreatedTicks { get; set; }
        [JsonProperty]
        public Guid FarmID { get; set; }
        [JsonProperty]
        public string Description { get; set; }

        public Obj_VRCalcBatch_V1()
        {
            VRCalcBatchID = Guid.Empty;
            FarmContactID = Guid.Empty;
            // Ticks are 100-nanosecond steps in UTC. Json.NET calls this constructor before it
            // fills properties, so a payload with no DateCreatedTicks ends up with the time at
            // which it was read.
            DateCreatedTicks = DateTime.UtcNow.Ticks;
            FarmID = Guid.Empty;
            Description = "";
        }
    }
}
