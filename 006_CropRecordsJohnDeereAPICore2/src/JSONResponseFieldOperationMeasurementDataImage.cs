/*
 * Binds an image result of field operation measurement data. An outer wrapper holds a name, a
 * declared type, a scope and flags, and an inner value holds a base64 image string, a legend, an
 * extent and links. Both constructors fill in placeholders and empty objects first, so members
 * absent from the JSON keep those values rather than becoming null.
 */
using System.Collections.Generic;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseFieldOperationMeasurementDataImageValueImage
    {
        /// <summary>
        /// Bound from the singular JSON name "legend" into the map layer legend type.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("legend")]
        public JSONMapLayerLegends Legends;
        [Newtonsoft.Json.JsonPropertyAttribute("extent")]
        public JSONMapLayerExtentWithAtTypeResponse Extent;
        [Newtonsoft.Json.JsonPropertyAttribute("links")]
        public List<JSONResponseLink> Links;
        [Newtonsoft.Json.JsonPropertyAttribute("image")]
        public string Base64Image { get; set; }
        public JSONResponseFieldOperationMeasurementDataImageValueImage()
        {
            Base64Image = "UNDEFINED_IMAGE";
            Legends = new JSONMapLayerLegends();
            Extent = new JSONMapLayerExtentWithAtTypeResponse();
            Links = new List<JSONResponseLink>();
        }
    }
    public class JSONResponseFieldOperationMeasurementDataImage
    {
        [Newtonsoft.Json.JsonPropertyAttribute("name")]
        public string Name { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("declaredType")]
        public string DeclaredType { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("scope")]
        public string Scope { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public JSONResponseFieldOperationMeasurementDataImageValueImage Value { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("nil")]
        public bool Nil { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("globalScope")]
        public bool GlobalScope { get; set; }
        [Newtonsoft.Json.JsonPropertyAttribute("typeSubstituted")]
        public bool TypeSubstituted { get; set; }

        /// <summary>
        /// This property has no attribute, so Newtonsoft reads and writes it as "byteArray", a
        /// base64 string in JSON. Nothing in this class fills it.
        /// </summary>
        public byte[] byteArray { get; set; }
        public JSONResponseFieldOperationMeasurementDataImage()
        {
            Name = "UNDEFINED_NAME";
            DeclaredType = "UNDEFINED_DECLARED_TYPE";
            Scope = "UNDEFINED_SCOPE";
            // Under Newtonsoft's default reuse of existing objects, a JSON value is filled into
            // this instance rather than into a new one.
            Value = new JSONResponseFieldOperationMeasurementDataImageValueImage();
            Nil = false;
            GlobalScope = false;
            TypeSubstituted = false;
        }
    }
}
