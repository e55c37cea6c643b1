using System.Collections.Generic;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Prepared;


namespace JalmeDor.Core.GIS.KML.Helpers
{
    /// <summary>
    /// These methods change the ZoneID attributes of the given features in place and return the
    /// same list instance.
    /// </summary>
    public static class FeatureProcessor
    {

        /// <summary>
        /// Process features such that if ZoneID's go to 20, reset to start back at one
        /// </summary>
        public static List<IFeature> ProcessSwatMapFeatures(List<IFeature> features)
        {
            // if incoming geojson  go to 20 start over at 1
            bool contains20 = false;
            // First pass only detects whether any parseable ZoneID is above 10. IDs that do not
            // parse are ignored.
            for (int i = 0; i < features.Count; i++)
            {
                if (int.TryParse(features[i].Attributes["ZoneID"].ToString(), out int zoneID))
                {
                    if (zoneID > 10)
                    {
                        contains20 = true;
                    }
                }
            }
            // Renumbering happens only when some ID exceeds 10, and then every parseable ID is
            // shifted, including those already from 1 to 10.
            if (contains20)
            {
                for (int i = 0; i < features.Count; i++)
                {
                    if (int.TryParse(features[i].Attributes["ZoneID"].ToString(), out int zoneID))
                    {
                        // Maps an ID to (id mod 10) + 1, stored back as a string. For example, 20
                        // becomes 1, 11 becomes 2, and 10 becomes 1.
                        features[i].Attributes["ZoneID"] = (((zoneID % 10) + 1)).ToString();
                    }
                }
            }
            return features;
        }

        /// <summary>
        /// Process features such that going down to the next smaller integer MOD 10
        /// so 0 through 9 become 1 through 10
        /// </summary>
        public static List<IFeature> ProcessSwatMapFeatures9Based(List<IFeature> features)
        {
            // Unlike the method above, this always renumbers, with no check for IDs above 10.
            for (int i = 0; i < features.Count; i++)
            {
                if (int.TryParse(features[i].Attributes["ZoneID"].ToString(), out int zoneID))
                {
                    // 0 becomes 1 and 9 becomes 10, and the result is stored as a string. An ID of
                    // 10 wraps to 1.
                    features[i].Attributes["ZoneID"] = (((zoneID % 10) + 1)).ToString();
                }
            }
            return features;
        }
    }
}
