/*
 * Carries one discount band of a price list as opt-in JSON for sync: a minimum and maximum range
 * with its units, a discount amount, a description, a group label and an active flag, linked to
 * its list by PriceListID. RowID forwards to PriceListDiscountID and is not serialized.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PriceListDiscount_V1 : ISyncObject
    {
        public Guid RowID
        {
            get { return PriceListDiscountID; }
            set { PriceListDiscountID = value; }
        }

        [JsonProperty]
        public Guid PriceListDiscountID { get; set; } = Guid.Empty;

        [JsonProperty]
        public Guid PriceListID { get; set; } = Guid.Empty;

        /// <summary>
        /// RangeMin and RangeMax are stored as given and start at 0; this class does not compare
        /// them.
        /// </summary>
        [JsonProperty]
        public double RangeMin { get; set; }

        [JsonProperty]
        public double RangeMax { get; set; }

        [JsonProperty]
        public string RangeUnits { get; set; } = "";

        [JsonProperty]
        public double Discount { get; set; }

        [JsonProperty]
        public string Description { get; set; } = "";

        [JsonProperty]
        public string DiscountGroup { get; set; } = "";

        /// <summary>
        /// No initializer, so a new discount is inactive until Active is set or read as true from
        /// JSON.
        /// </summary>
        [JsonProperty]
        public bool Active { get; set; }
    }
}
