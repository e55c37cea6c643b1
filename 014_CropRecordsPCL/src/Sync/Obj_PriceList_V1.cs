/*
 * Carries one price list header as opt-in JSON for sync: owner id and type, description, and
 * active and default flags. RowID forwards to PriceListID and is not serialized.
 */
using System;

using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_PriceList_V1 : ISyncObject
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

        [JsonProperty]
        public bool Active { get; set; }

        /// <summary>
        /// Starts false; this class does not check how many lists are marked default.
        /// </summary>
        [JsonProperty]
        public bool DefaultPriceList { get; set; }
    }
}
