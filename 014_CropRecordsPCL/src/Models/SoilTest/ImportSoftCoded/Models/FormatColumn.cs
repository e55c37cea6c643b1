using System.Text.Json.Serialization;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// Column definition in a SoilTestFormat v2 format.
    /// Status: PROVISIONAL DRAFT
    /// </summary>
    public class FormatColumn
    {
        /// <summary>
        /// Column header as it appears in the input file.
        /// String for single-line header, or array for stacked/multi-line header.
        /// Used for column identification and mapping.
        /// </summary>
        [JsonConverter(typeof(HeaderKeyConverter))]
        public required List<string> Header { get; set; }

        /// <summary>
        /// Column role for system-managed columns.
        /// Values: "SampleName", "LabNumber", "SampleDepth", or null (regular measurement).
        /// </summary>
        public string? Role { get; set; }

        /// <summary>
        /// Nutrient for measurement columns (e.g., "Hd", "S", "K").
        /// Null for system columns (SampleName, LabNumber, etc.).
        /// If present, maps to RESULT_KEY in Database/Import/NutrientMap.json.
        /// </summary>
        public string? Nutrient { get; set; }

        /// <summary>
        /// Extraction or analysis method (e.g., "SIKA", "ICPO", "PIP").
        /// Optional for measurement columns - provides additional specificity where needed.
        /// Together with Nutrient, uniquely identifies the measurement type.
        /// </summary>
        public string? Method { get; set; }

        /// <summary>
        /// Unit specification for this column.
        /// Fixed: explicit unit like "ppm" or "lbs/acre"  
        /// Measurement columns only. Null for system columns.
        /// </summary>
        [JsonConverter(typeof(UnitSourceConverter))]
        public UnitSource? Unit {  get; set; }

        /// <summary>
        /// Expected literal value in this column for ALL data rows.
        /// Validation-only field: parser verifies the value matches but does NOT import it.
        /// Example: "pH" in a column labeled "pH (1:1 H2O)" tells the parser the file
        /// uses water extraction, which we verify matches our Water column definition.
        /// </summary>
        public string? ExpectedValue { get; set; }

        /// <summary>
        /// Depth specification for this measurement column.
        /// Values: "0-8", "8-16", "16-24", etc.
        /// </summary>
        public string? Depth { get; set; }

        /// <summary>
        /// Measurement qualifier for multi-scale or re-measured soil properties.
        /// Distinguishes measurements of different scales or contexts (e.g., effectiveCEC_NH4OAc
        /// with qualifier "Recommendation" vs "Evaluation", or iron_HNO3 with qualifier "Soil"
        /// vs "SoilAggregate" vs "SoilPaste").
        ///
        /// Null for primary or standard measurements.
        /// Non-null tells the system: combine Nutrient + Method + Qualifier to form a unique result key.
        ///
        /// Examples:
        ///   - CEC standard: Nutrient="CEC", Qualifier=null
        ///   - Effective CEC for recommendations: Nutrient="effectiveCEC", Qualifier="Recommendation"
        ///   - CEC standard: Nutrient="CEC", Qualifier=null
        /// </summary>
        public string? Qualifier { get; set; }

        /// <summary>
        /// Computed target: Nutrient_Method_Unit__Qualifier (if qualifier present)
        /// e.g., "Hd_SIKA_UNK" or "effectiveCEC_NH4OAc_meq/100g__Recommendation"
        /// Returns null if Nutrient is null (system columns don't have MapsTo).
        /// </summary>
        public string? MapsTo
        {
            // Only a FixedUnitSource contributes its unit; any other UnitSource, or none, yields
            // "UNK", so Nutrient="Hd", Method=null, Unit=null gives "Hd_UNK_UNK".
            get
            {
                if (string.IsNullOrEmpty(Nutrient))
                    return null;
                // A null Method becomes "UNK", but an empty string is kept, giving a double
                // underscore such as "Hd__ppm".
                var method = Method ?? "UNK";
                var unit = (Unit as FixedUnitSource)?.Unit ?? "UNK";
                // The double underscore before Qualifier keeps it apart from the single
                // underscores between the first three parts, e.g.
                // "effectiveCEC_NH4OAc_meq/100g__Recommendation".
                var key = $"{Nutrient}_{method}_{unit}";

                // If qualifier present, append scale marker
                if (!string.IsNullOrEmpty(Qualifier))
                    key += $"__{Qualifier}";

                return key;
            }
        }

        /// <summary>
        /// Validates that this column's MapsTo value is a valid TEnum value.
        /// </summary>
        /// <typeparam name="TEnum">The enum type to validate against</typeparam>
        /// <returns>List of validation errors (empty if valid)</returns>
        public List<string> ValidateMapsTo<TEnum>() where TEnum : struct, Enum
        {
            // Returns an empty list for valid columns, so callers can concatenate errors from many
            // columns without null checks.
            var errors = new List<string>();

            // Skip system columns (no MapsTo)
            if (Role != null || string.IsNullOrEmpty(Nutrient))
                return errors;

            // MapsTo is never empty once Nutrient is set, so this branch only guards against later
            // changes to MapsTo.
            var mapsTo = MapsTo;
            if (string.IsNullOrEmpty(mapsTo))
            {
                errors.Add($"Column '{PrimaryHeader}' is a measurement column but has no MapsTo (missing Nutrient?)");
                return errors;
            }

            // Check if it's a valid TEnum value
            if (!Enum.TryParse<TEnum>(mapsTo, ignoreCase: true, out var _))
            {
                errors.Add($"Column '{PrimaryHeader}': MapsTo '{mapsTo}' is not a valid {typeof(TEnum).Name} enum value");
            }

            return errors;
        }

        /// <summary>
        /// Check if this is a composite (stacked) header.
        /// </summary>
        public bool HasCompositeHeader => Header.Count > 1;

        /// <summary>
        /// Get the header for single-line matching (first in list).
        /// </summary>
        public string PrimaryHeader => Header[0];

        /// <summary>
        /// Check if a single header string matches this column.
        /// </summary>
        public bool MatchesHeader(string header)
        {
            // Only the first header line is compared; a stacked header needs
            // MatchesCompositeHeader to check its other lines.
            return string.Equals(Normalize(PrimaryHeader), Normalize(header), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Check if all values match this composite header.
        /// </summary>
        public bool MatchesCompositeHeader(List<string> rowValues)
        {
            // Extra trailing row values are allowed; only the first Header.Count values are
            // compared, in order.
            if (rowValues.Count < Header.Count)
                return false;

            for (int i = 0; i < Header.Count; i++)
            {
                if (!string.Equals(Normalize(Header[i]), Normalize(rowValues[i]), StringComparison.OrdinalIgnoreCase))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Normalize a header value for matching.
        /// Strips quotes and collapses whitespace (including line breaks).
        /// </summary>
        private static string Normalize(string value)
        {
            // Only one pair of enclosing quotes is removed, and only when both ends have one; a
            // lone quote is kept.
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
                value = value.Substring(1, value.Length - 1 - 1);

            // Any run of whitespace, including CR/LF from multi-line cells, becomes a single
            // space, so "K\r\nppm" matches "K ppm". Leading and trailing space is reduced to one
            // space, not removed.
            return System.Text.RegularExpressions.Regex.Replace(value, @"\s+", " ");
        }

        /// <summary>
        /// A column with both Role and Nutrient set counts as a measurement here, but
        /// ValidateMapsTo skips it because Role is set.
        /// </summary>
        public bool IsMeasurement => !string.IsNullOrEmpty(Nutrient);
    }
}
