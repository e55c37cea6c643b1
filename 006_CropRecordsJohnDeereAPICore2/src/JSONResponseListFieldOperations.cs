/*
 * Models the field-operations list reply for Newtonsoft.Json: an envelope of links, a total and
 * the operation items, each item carrying its own typed links. Both constructors set placeholder
 * text, empty lists and 1 January 2000 dates, so a missing member reads as a placeholder rather
 * than null.
 */
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseListFieldOperations
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links;

        /// <summary>
        /// Total is taken from the reply as given; it is not derived from FieldOperationData.Count
        /// and stays 0 when absent.
        /// </summary>
        [JsonProperty("total")]
        public int Total { get; set; }

		[JsonProperty("values")]
		public List<JSONResponseFieldOperationData> FieldOperationData { get; set; }

		public JSONResponseListFieldOperations()
        {
            Links = [];
            Total = 0;
			FieldOperationData = [];
        }
    }

    public class JSONResponseFieldOperationData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        /// <summary>
        /// Id is a public field, which Newtonsoft binds just like the properties around it.
        /// </summary>
        [JsonProperty("id")]
        public string Id;
        [JsonProperty("fieldOperationType")]
        public string FieldOperationType { get; set; }
        [JsonProperty("adaptMachineType")]
        public string AdaptMachineType { get; set; }
        [JsonProperty("cropSeason")]
        public string CropSeason { get; set; }
        [JsonProperty("modifiedTime")]
        public DateTime ModifiedTime { get; set; }
        [JsonProperty("startDate")]
        public DateTime StartDate { get; set; }
        [JsonProperty("endDate")]
        public DateTime EndDate { get; set; }
        [JsonProperty("links")]
        public List<JSONResponseLink> Links;

        public JSONResponseFieldOperationData()
        {
            AtType = "UNDEFINED_ATTYPE";
            FieldOperationType = "UNDEFINED_FIELD_OPERATION_TYPE";
            AdaptMachineType = "UNDEFINED_ADAPT_MACHINE_TYPE";
            CropSeason = "UNDEFINED_CROP_SEASON";
            // A date the reply omits stays at 1 January 2000 with DateTimeKind.Unspecified, so it
            // carries no time-zone information.
            ModifiedTime = new(2000, 1, 1);
            StartDate = new(2000, 1, 1);
            EndDate = new(2000, 1, 1);
           
            Id = "UNDEFINED_ID";
			Links = [];
		}
    }
}
