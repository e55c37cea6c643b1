/*
 * Builds the body for a map layer: the constructor sets a single owning-organization link, a
 * placeholder title and sort name, a zero extent and an empty legend. The extent holds latitude
 * and longitude bounds. The legend holds a unit id and a list of ranges, each with a label,
 * numeric bounds, colour text and a percent; the list starts empty and ranges must be added to it.
 * The image response type reuses the extent and legend types.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONMapLayerExtent
    {
        public double minimumLatitude;
        public double maximumLatitude;
        public double minimumLongitude;
        public double maximumLongitude;
        /// <summary>
        /// All four bounds start at 0, so an extent that is never filled describes the single point
        /// at latitude 0, longitude 0.
        /// </summary>
        public JSONMapLayerExtent()
        {
            minimumLatitude = 0;
            maximumLatitude = 0;
            minimumLongitude = 0;
            maximumLongitude = 0;
        }
    }

    public class JSONMapLayerLegendsRanges
    {
        public string atType;
        public string label;
        public double minimum;
        public double maximum;
        public string hexColor;
        public double percent;
    }
    
    public class JSONMapLayerLegends
    {
        public string unitID;
        public List<JSONMapLayerLegendsRanges> ranges;
        public JSONMapLayerLegends()
        {
            unitID = "NOT_DEFINED_UNITS";
            ranges = new List<JSONMapLayerLegendsRanges>();
        }
    }
    
    public class JSONMapLayerToSendToJD
    {
        public List<JSONResponseLinkWithoutType> links;
        public string title;
        public JSONMapLayerExtent extent;
        public string sortName;
        public JSONMapLayerLegends legends;
        public JSONMapLayerToSendToJD(string OrgID, 
                         string protocol, string server)
        {
            links = new List<JSONResponseLinkWithoutType>();
            JSONResponseLinkWithoutType MyResource = new JSONResponseLinkWithoutType();
            MyResource.uri = protocol + server + "/platform/organizations/" + OrgID;
            MyResource.rel = "owningOrganization";
            links.Add(MyResource);
            title = "UNDEFINED_TITLE";
            extent = new JSONMapLayerExtent();
            sortName = "UNDEFINED_SORTNAME";
            legends = new JSONMapLayerLegends();
        }
    }
}
