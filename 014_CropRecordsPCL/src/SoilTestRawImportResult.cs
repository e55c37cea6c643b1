namespace CropRecordsPCL
{
    /// <summary>
    /// One value as the lab file gave it, with the column it was mapped to and how the match was
    /// made.
    /// </summary>
    public class SoilTestRawImportResult
    {
        public string Nutrient { get; set; } = string.Empty;
        public string Method { get; set; } = string.Empty;
        public string Unit { get; set; } = string.Empty;
        public string Qualifier { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
        public string MappedTo { get; set; } = string.Empty;
        public string MatchType { get; set; } = string.Empty;
    }
}
