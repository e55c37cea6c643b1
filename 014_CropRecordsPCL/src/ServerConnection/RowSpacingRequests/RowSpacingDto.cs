using System;

namespace CropRecordsPCL.ServerConnection.RowSpacingRequests
{
    /// <summary>
    /// Represents a row spacing that can be associated with row at any level of the data heirarchy below Field
    /// </summary>
    public class RowSpacingDto
    {
        // RowSpacing info
        public Guid RowSpacingId { get; set; } = Guid.Empty;
        /// <summary>
        /// Together with the parent type, this identifies which row of which level owns the
        /// spacing.
        /// </summary>
        public Guid ParentRowId { get; set; } = Guid.Empty;
        public string ParentRowType { get; set; } = string.Empty;

        // Crop info
        public Guid CropId { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to 12 inches; a new value without its unit would still read as inches.
        /// </summary>
        public double RowSpacingValue { get; set; } = 12.0;
        public string RowSpacingUnit { get; set; } = "in";
        public bool Deleted { get; set; }

        // RevisionID from server
        public long RevisionId { get; set; }
    }
}
