/*
 * Describes the EC data reply as a collection with a type and name, holding a list of features.
 * Each feature pairs four ECaR readings with a geometry. The readings have no JsonProperty
 * attribute, so Newtonsoft.Json binds them by property name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsPCL.Geoprospectors.Api
{
    public class GeoprospectorsEcData
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "features")]
        public List<EcFeature> Features { get; set; }
    }

    public class EcFeature
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "properties")]
        public EcProperties EcProperties { get; set; }

        [JsonProperty(PropertyName = "geometry")]
        public EcGeometry Geometry { get; set; }
    }

    public class EcProperties
    {
        public double ECaR1 { get; set; }

        public double ECaR2 { get; set; }

        public double ECaR3 { get; set; }

        public double ECaR4 { get; set; }
    }

    /// <summary>
    /// The coordinates bind to a flat array of numbers, with no nesting.
    /// </summary>
    public class EcGeometry
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// The "coordinates" key maps to this array.
        /// </summary>
        [JsonProperty(PropertyName = "coordinates")]
        public double[] Coordinates { get; set; }
    }
}
