using System.Text.Json.Serialization;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded.Models
{
    /// <summary>
    /// Soil test format definition v2, decoupled from app column enumerations.
    /// Status: PROVISIONAL DRAFT
    /// 
    /// Column identity uses FormatColumn.Header + Nutrient/Unit/Role tuples.
    /// Enum conversion (if ever needed) happens at the consumer boundary, not in the format.
    /// </summary>
    public class SoilTestFormat
    {
        /// <summary>
        /// Unique identifier for this format definition.
        /// </summary>
        public required string FormatId { get; set; }

        /// <summary>
        /// Human-readable display name shown to user (e.g., "Cornell Soil Health Checkup 250...").
        /// </summary>
        public required string DisplayName { get; set; }

        /// <summary>
        /// Format version number.
        /// </summary>
        public int Version { get; set; } = 1;

        /// <summary>
        /// Row index (0-based) where the header is located.
        /// All column headers in Columns are compared against this row.
        /// </summary>
        public int HeaderRowIndex { get; set; }

        /// <summary>
        /// Row index (0-based) where the value units are located.
        /// </summary>
        public int? UnitRowIndex { get; set; }

        /// <summary>
        /// First data row (0-based). Defaults to UnitRowIndex + 1, or HeaderRowIndex + 1, if not specified.
        /// </summary>
        public int? DataStartRowIndex { get; set; }

        /// <summary>
        /// Column definitions in expected order.
        /// </summary>
        public required List<FormatColumn> Columns { get; set; }

        /// <summary>
        /// Track which file this format was loaded from (for error messages).
        /// Does not participate in matching.
        /// Not serialized to JSON.
        /// </summary>
        [JsonIgnore]
        public string? SourceFileName { get; set; }

        /// <summary>
        /// Get the data start row index.
        /// Returns DataStartRowIndex if specified, otherwise UnitRowIndex + 1 if specified, otherwise HeaderRowIndex + 1.
        /// </summary>
        public int GetDataStartRowIndex()
        {
            // An explicit DataStartRowIndex wins even if it comes before the header or unit row;
            // nothing here checks the order.
            if (DataStartRowIndex.HasValue)
                return DataStartRowIndex.Value;
            // With HeaderRowIndex=0 and UnitRowIndex=1, data starts at row 2; with no unit row it
            // starts at row 1.
            if (UnitRowIndex.HasValue)
                return UnitRowIndex.Value + 1;
            return HeaderRowIndex + 1;
        }

        /// <summary>
        /// Get the SampleName column from the format.
        /// Returns null if not found.
        /// </summary>
        public FormatColumn? GetSampleNameColumn()
        {
            // Roles are compared with case, so "samplename" is not found. If several columns have
            // the role, the first one wins.
            return Columns.FirstOrDefault(c => c.Role == "SampleName");
        }


        /// <summary>
        /// Get all measurement columns (those with Nutrient not null).
        /// </summary>
        public IEnumerable<FormatColumn> GetMeasurementColumns()
        {
            return Columns.Where(c => c.IsMeasurement);
        }
    }
}
