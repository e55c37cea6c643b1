/*
 * Holds one weed-distribution choice in a lookup list, with its text, a text sort key and an
 * Obsolete flag, serialized with Json.NET for sync. RowID is an unserialized alias for
 * WeedDistributionID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_WeedDistribution_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return WeedDistributionID; }
            set { WeedDistributionID = value; }
        }

        [JsonProperty]
        public Guid WeedDistributionID { get; set; }
        [JsonProperty]
        public string Distribution { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_WeedDistribution_V1()
        {
            WeedDistributionID = Guid.Empty;
            Distribution = "";
            // SortOrder is stored as text and defaults to "0", so how entries order depends on how
            // callers compare it.
            SortOrder = "0";
            Obsolete = false;

        }
    }
}
