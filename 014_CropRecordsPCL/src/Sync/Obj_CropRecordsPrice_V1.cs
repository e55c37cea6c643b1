/*
 * Carries one crop-records price row (description, numeric price and price unit) as opt-in JSON
 * for sync, with RowID simply forwarding to CropRecordsPriceID.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_CropRecordsPrice_V1 : ISyncObject
    {
        /// <summary>
        /// RowID has no JsonProperty, so it is never written to or read from JSON; setting it
        /// changes CropRecordsPriceID.
        /// </summary>
        public Guid RowID
        {
            get { return CropRecordsPriceID; }
            set { CropRecordsPriceID = value; }
        }

        [JsonProperty]
        public Guid CropRecordsPriceID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Description { get; set; } = "";

        [JsonProperty]
        public double Price { get; set; }

        [JsonProperty]
        public string PriceUnit { get; set; } = "";
    }
}
