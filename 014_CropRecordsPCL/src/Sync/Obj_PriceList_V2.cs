/*
 * Carries one price list header as opt-in JSON for sync with the same fields as Obj_PriceList_V1
 * plus a PriceListType string. RowID forwards to PriceListID and is left out of the JSON.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PriceList_V2 : ISyncObject
    {
        public Guid RowID
        {
            get { return PriceListID; }
            set { PriceListID = value; }
        }

        [JsonProperty]
        public Guid PriceListID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid OwnerID { get; set; } = Guid.Empty;

        [JsonProperty]
        public string Description { get; set; } = "";

        [JsonProperty]
        public string OwnerType { get; set; } = "";

        /// <summary>
        /// Active and DefaultPriceList have no initializers, so both start false.
        /// </summary>
        [JsonProperty]
        public bool Active { get; set; }

        [JsonProperty]
        public bool DefaultPriceList { get; set; }

        /// <summary>
        /// Free text that defaults to "", so JSON without this field deserializes with an empty
        /// type rather than null.
        /// </summary>
        [JsonProperty]
        public string PriceListType { get; set; } = "";
    }
}
