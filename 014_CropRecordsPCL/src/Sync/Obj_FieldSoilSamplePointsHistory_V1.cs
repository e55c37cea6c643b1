/*
 * Holds one history entry for a field's soil sample points, with field and contact keys, an
 * Operation string and the time as a long tick count. Serialization is opt-in, and RowID is an
 * unserialized alias of FieldSoilSamplePointsHistoryID.
 */
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldSoilSamplePointsHistory_V1 : ISyncObject
    {
        public Guid RowID { get => FieldSoilSamplePointsHistoryID; set => FieldSoilSamplePointsHistoryID = value; }

        [JsonProperty]
        public Guid FieldSoilSamplePointsHistoryID { get; set; }
        [JsonProperty]
        public Guid FieldID { get; set; }
        [JsonProperty]
        public Guid ContactID { get; set; }
        [JsonProperty]
        public long TimeStampTicks { get; set; }
        [JsonProperty]
        public string Operation { get; set; }

        public Obj_FieldSoilSamplePointsHistory_V1()
        {
            FieldSoilSamplePointsHistoryID = Guid.Empty;
            FieldID = Guid.Empty;
            ContactID = Guid.Empty;
            // The tick count stays at zero until a time is assigned.
            TimeStampTicks = 0L;
            Operation = "";
        }
    }
}
