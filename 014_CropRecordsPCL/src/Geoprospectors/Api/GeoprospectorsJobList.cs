/*
 * Describes a job list reply as a collection with a type and name, holding features. Each feature
 * carries job properties and a geometry. These Feature, Properties and Geometry classes are
 * separate from the EC data types, even though their JSON shapes match.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Geoprospectors.Api
{
    public class GeoprospectorsJobList
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "features")]
        public List<Feature> Features { get; set; }
    }

    public class Feature
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "properties")]
        public Properties Properties { get; set; }

        [JsonProperty(PropertyName = "geometry")]
        public Geometry Geometry { get; set; }
    }

    public class Properties
    {
        public string JobID { get; set; }

        /// <summary>
        /// The JSON key contains a space, so it needs this explicit mapping.
        /// </summary>
        [JsonProperty(PropertyName = "Field Name")]
        public string FieldName { get; set; }

        /// <summary>
        /// Area and Date are kept as the strings the service sends; nothing here parses them.
        /// </summary>
        public string Area { get; set; }

        public string Date { get; set; }

        public string Preview { get; set; }
    }

    public class Geometry
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "coordinates")]
        public double[] Coordinates { get; set; }
    }
}
