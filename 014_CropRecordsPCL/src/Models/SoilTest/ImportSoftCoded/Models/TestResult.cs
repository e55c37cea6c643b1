namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// Represents a single soil test result from a junk input format.
    /// This is the post-parse intermediate representation before entering into the system.
    /// 
    /// Examples: P = 4.1, Method = MEHLICH, Unit = ppm
    ///           K = 26, Method = BUFFER, Unit = ppm
    ///           pH = 6.1, Method = WATER, Unit = null
    ///           OrganicMatter = 5.2, Method = WALKLEYBLACK, Unit = %
    ///           
    /// Units are protected from null to allow users to update/adjust mapping in the future.
    /// </summary>
    public class TestResult
    {
        /// <summary>
        /// Soil test nutrient name (e.g., "Phosphorus P1", "Potassium K", "pH", "Organic Matter").
        /// Required - must identify what this result measures.
        /// </summary>
        public required string Nutrient { get; set; }

        /// <summary>
        /// Assay method used to generate this result (e.g., "Mehlich 3", "Water", "Bray P-1", "Fe + Zn", "Buffer", "Bray 1", "Weak Bray").
        /// Optional - some formats omit method or may not always provide it. 
        /// When null, the format should assume a default method based on nutrient type and fallback to that default if present, unable to verify if the correct method
        /// If more than 1 test candidate for a given nutrient is found and the method is SHARED with other tests, use the any known system default method or panic!
        /// </summary>
        public string? Method { get; set; }

        /// <summary>
        /// Unit of measurement for the result value (e.g., "mg/kg", "ppm", "%", "meq/100g").
        /// Required - downstream AssayCandidate matching uses this to construct SoilTestResultKey.
        /// If null, parser marks result unparseable with error "Missing unit".
        /// </summary>
        public required string Unit { get; set; }

        /// <summary>
        /// Numeric or textual value of the test result (e.g., "4.1", "6.5", "less than 0.1", ">50").
        /// Optional - may be null if result is reported as a qualifier only (e.g., "Not Detected", "Nd").
        /// </summary>
        public string? Value { get; set; }

        /// <summary>
        /// Canonical system key this result should map to after downstream processing.
        /// Example: TestResult { Nutrient = "pH", Method = "WATER", Unit = null, Value = "6.4" }
        ///          MapsTo = "System.pH"
        /// The observation layer uses this to ensure value reaches the correct SoilTest DTO field.
        /// </summary>
        public string? MapsTo { get; set; }

        /// <summary>
        /// Creates a unique key for this result combining nutrient and method.
        /// Used for duplicate detection and result deduplication.
        /// </summary>
        /// <returns>Combined key in format "Nutrient_Method", or just "Nutrient" if Method is null.</returns>
        public string GetResultKey()
        {
            // An empty Method is treated like null, so "P" with Method "" and "P" with no method
            // share the key "P". The Unit is not part of the key.
            if (!string.IsNullOrEmpty(Method))
                return $"{Nutrient}_{Method}";
            return Nutrient;
        }

        /// <summary>
        /// Returns a string representation for debugging, showing nutrient, method, and value.
        /// </summary>
        public override string ToString()
        {
            // If Value is null, the output has two spaces before the unit, e.g. "pH (WATER):  pH".
            var methodStr = string.IsNullOrEmpty(Method) ? "" : $" ({Method})";
            return $"{Nutrient}{methodStr}: {Value} {Unit}";
        }
    }
}
