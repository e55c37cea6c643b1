namespace CropRecordsPCL
{
    /// <summary>
    /// One imported lab value as it came in (nutrient, method, unit, qualifier, value), with the
    /// soil test column it was matched to and how it matched.
    /// </summary>
    public class SoilTestRawImportResult
    {
        public string Nutrient { get; set; } = "";
        public string Method { get; set; } = "";
        public string Unit { get; set; } = "";
        public string Qualifier { get; set; } = "";
        public string Value { get; set; } = "";
        public string MappedTo { get; set; } = "";
        public string MatchType { get; set; } = "";
    }
}
