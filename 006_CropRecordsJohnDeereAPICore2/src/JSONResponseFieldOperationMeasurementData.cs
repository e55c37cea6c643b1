/*
 * Describes one field-operation measurement reply for Newtonsoft.Json, with nested per-product and
 * per-variety totals and one shared value-with-unit type reused for every quantity. Each
 * constructor fills its members with placeholder text, empty lists or fresh nested objects, so a
 * reply that omits a member still gives a non-null object whose missing parts show as those
 * placeholders. By default Newtonsoft reuses lists and nested objects that already exist and fills
 * them in place. The constructors must therefore keep their lists empty, or the reply's items
 * would be added after whatever they already hold.
 */
using Newtonsoft.Json;

namespace CropRecordsJohnDeereAPICore2
{
    public class JSONResponseFieldOperationMeasurementData
    {
        /// <summary>
        /// Links is a public field rather than a property; Newtonsoft binds public fields as well,
        /// so the attribute still maps "links".
        /// </summary>
        [JsonProperty("links")]
        public List<JSONResponseLink> Links;

        /// <summary>
        /// Read from the reply's text into a Guid; the constructor sets nothing here, so an absent
        /// member leaves the type's default.
        /// </summary>
        [JsonProperty("x-deere-signature")]
        public Guid XDeereSignature { get; set; }

        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("measurementName")]
        public string MeasurementName { get; set; }
        [JsonProperty("measurementCategory")]
        public string MeasurementCategory { get; set; }

        [JsonProperty("area")]
        public JSONResponseAtTypeValueUnitID Area { get; set; }
        [JsonProperty("averageDepth")]
        public JSONResponseAtTypeValueUnitID AverageDepth { get; set; }
        [JsonProperty("averageSpeed")]
        public JSONResponseAtTypeValueUnitID AverageSpeed { get; set; }
        [JsonProperty("totalMaterial")]
        public JSONResponseAtTypeValueUnitID TotalMaterial { get; set; }
        [JsonProperty("averageMaterial")]
        public JSONResponseAtTypeValueUnitID AverageMaterial { get; set; }
        [JsonProperty("varietyTotals")]
        public List<JSONResponseVarietyTotals> VarietyTotals { get; set; }
        [JsonProperty("productTotals")]
        public List<JSONResponseProductTotals> ProductTotals { get; set; }
        [JsonProperty("yield")]
        public JSONResponseAtTypeValueUnitID Yield { get; set; }
        [JsonProperty("averageYield")]
        public JSONResponseAtTypeValueUnitID AverageYield { get; set; }
        [JsonProperty("averageMoisture")]
        public JSONResponseAtTypeValueUnitID AverageMoisture { get; set; }
        [JsonProperty("wetMass")]
        public JSONResponseAtTypeValueUnitID WetMass { get; set; }
        [JsonProperty("averageWetMass")]
        public JSONResponseAtTypeValueUnitID AverageWetMass { get; set; }

        /// <summary>
        /// An explicit JSON null in the reply still overwrites these defaults, so any of these
        /// members can be null after deserialization despite the constructor.
        /// </summary>
        public JSONResponseFieldOperationMeasurementData()
        {
            AtType = "UNDEFINED_ATTYPE";
            MeasurementName = "UNDEFINED_MEASUREMENT_NAME";
            MeasurementCategory = "UNDEFINED_MEASUREMENT_CATEGORY";
            Area = new();
            AverageDepth = new();
            AverageSpeed = new();
            TotalMaterial = new();
            AverageMaterial = new();
            VarietyTotals = [];
            ProductTotals = [];
            Yield = new();
            AverageYield = new();
            AverageMoisture = new();
            WetMass = new();
            AverageWetMass = new(); 
            Links = [];
        }
    }

    public class JSONResponseProductTotals
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("carrier")]
        public bool Carrier { get; set; }
        [JsonProperty("totalMaterial")]
        public JSONResponseAtTypeValueUnitID TotalMaterial { get; set; }
        [JsonProperty("averageMaterial")]
        public JSONResponseAtTypeValueUnitID AverageMaterial { get; set; }

        public JSONResponseProductTotals()
        {
            AtType = "UNDEFINED_ATTYPE";
            Name = "UNDEFINED_NAME";
            // When the reply omits "carrier" it stays false, which cannot be told apart from an
            // explicit false.
            Carrier = false;
            TotalMaterial = new();
            AverageMaterial = new();
        }
    }

    public class JSONResponseVarietyTotals
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("area")]
        public JSONResponseAtTypeValueUnitID Area { get; set; }
        [JsonProperty("totalMaterial")]
        public JSONResponseAtTypeValueUnitID TotalMaterial { get; set; }
        [JsonProperty("averageMaterial")]
        public JSONResponseAtTypeValueUnitID AverageMaterial { get; set; }

        public JSONResponseVarietyTotals()
        {
            AtType = "UNDEFINED_ATTYPE";
            Name = "UNDEFINED_NAME";
            Area = new();
            TotalMaterial = new();
            AverageMaterial = new();
        }
    }

    public class JSONResponseAtTypeValueUnitID
    {
        [JsonProperty("@type")]
        public string AtType { get; set; }
        [JsonProperty("value")]
        public double Value { get; set; }
        /// <summary>
        /// The JSON key is "unitId" but the text lands in Units; the unit is kept exactly as the
        /// reply spells it.
        /// </summary>
        [JsonProperty("unitId")]
        public string Units { get; set; }

        public JSONResponseAtTypeValueUnitID()
        {
            AtType = "UNDEFINED_ATTYPE";
            // Value stays double.MaxValue when the reply supplies no number, so a real zero stays
            // distinguishable: a reply without "averageDepth" leaves AverageDepth.Value at
            // double.MaxValue and Units at "UNDEFINED_UNITS".
            Value = double.MaxValue;
            Units = "UNDEFINED_UNITS";
        }
    }
}
