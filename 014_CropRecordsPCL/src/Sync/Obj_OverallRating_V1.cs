/*
 * Holds one overall-rating choice in a lookup list, with a text sort key and an Obsolete flag,
 * serialized with Json.NET for sync. RowID is an unserialized alias for OverallRatingID.
 */
using CropRecordsPCL;
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_OverallRating_V1 : ISyncObject
    {
        /// <summary>
        /// For base control
        /// </summary>
        public Guid RowID
        {
            get { return OverallRatingID; }
            set { OverallRatingID = value; }
        }

        [JsonProperty]
        public Guid OverallRatingID { get; set; }
        [JsonProperty]
        public string Rating { get; set; }
        [JsonProperty]
        public string SortOrder { get; set; }
        [JsonProperty]
        public bool Obsolete { get; set; }

        public Obj_OverallRating_V1()
        {
            OverallRatingID = Guid.Empty;
            Rating = "";
            // SortOrder is text, not a number, and starts at "0" unless the JSON or the caller
            // sets it.
            SortOrder = "0";
            Obsolete = false;

        }
    }
}
