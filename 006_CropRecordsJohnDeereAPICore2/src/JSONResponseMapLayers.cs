/*
 * Models a map-layers list reply for Newtonsoft.Json: an envelope of links, a total and layer
 * items, each layer holding a geographic extent, a legend of value ranges and typed links. The
 * constructors fill members with placeholders or empty collections. The minimum and maximum pairs
 * start inverted, so a range or extent the reply did not fill in keeps its minimum above its
 * maximum.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseListMapLayers
    {
        [JsonProperty("links")]
        public List<JSONResponseLinkWithoutType> Links;

        [JsonProperty("total")]
        public int Total { get; set; }

		[JsonProperty("values")]
		public List<JSONResponseMapLayerData> MapLayerData { get; set; }

		public JSONResponseListMapLayers()
        {
            Links = [];
            Total = 0;
			MapLayerData = [];
        }
    }

    public class JSONResponseMapLayerData
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("extent")]
        public JSONMapLayerExtentWithAtTypeResponse Extent;
        [JsonProperty("sortName")]
        public string SortName;
        [JsonProperty("legends")]
        public JSONResponseMapLayerLegends Legends;

        [JsonProperty("id")]
        public string Id;
        [JsonProperty("links")]
        public List<JSONResponseLink> Links;

        public JSONResponseMapLayerData()
        {
            AtType = "UNDEFINED_ATTYPE";
            Title = "UNDEFINED_TITLE";
            // Extent and Legends are created here, so Newtonsoft fills these instances in place
            // and a layer without "extent" or "legends" still has both objects.
            Extent = new();
            SortName = "UNDEFINED_SORTNAME";
            Legends = new();
            Id = "UNDEFINED_ID";
			Links = [];
		}
    }

    public class JSONResponseMapLayerLegends
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }

        /// <summary>
        /// Ranges keeps the legend bands in the order the reply lists them; nothing sorts them by
        /// Minimum.
        /// </summary>
        [JsonProperty("ranges")]
        public List<JSONResponseMapLayerLegendsRanges> Ranges;

        public JSONResponseMapLayerLegends()
        { 
            AtType = "UNDEFINED_ATTYPE";
            Ranges = [];
        }
    }

    public class JSONResponseMapLayerLegendsRanges
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }

        [JsonProperty("label")]
        public string Label;
        [JsonProperty("minimum")]
        public double Minimum;
        [JsonProperty("maximum")]
        public double Maximum;
        [JsonProperty("hexColor")]
        public string HexColor;
        [JsonProperty("percent")]
        public double Percent;

        public JSONResponseMapLayerLegendsRanges()
        {
            AtType = "UNDEFINED_ATTTYPE";
            Label = "UNDEFINED_LABEL";
            // Minimum starts at double.MaxValue and Maximum at double.MinValue, the most negative
            // double, so Minimum > Maximum until the reply sets them; a band from the reply such
            // as 10 to 20 replaces both.
            Minimum = double.MaxValue;
            Maximum = double.MinValue;
            // HexColor and Percent start with concrete values rather than placeholder text, and a
            // reply that omits them leaves those values in place.
            HexColor = "#0C4F32";
            Percent = 0.88746;
        }
    }

    public class JSONMapLayerExtentWithAtTypeResponse
    {
        [JsonProperty("@type")]
        public string AtType;
        [JsonProperty("minimumLatitude")]
        public double MinimumLatitude;
        [JsonProperty("maximumLatitude")]
        public double MaximumLatitude;
        [JsonProperty("minimumLongitude")]
        public double MinimumLongitude;
        [JsonProperty("maximumLongitude")]
        public double MaximumLongitude;

        public JSONMapLayerExtentWithAtTypeResponse()
        {
            AtType = "UNDEFINED_ATTYPE";
            // If the reply omits these bounds, each minimum stays above its maximum, e.g.
            // MinimumLatitude = double.MaxValue against MaximumLatitude = double.MinValue.
            MinimumLatitude = double.MaxValue;
            MaximumLatitude = double.MinValue;
            MinimumLongitude = double.MaxValue;
            MaximumLongitude = double.MinValue; 
        }
    }
}
