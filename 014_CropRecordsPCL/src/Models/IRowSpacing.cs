/*
 * A row spacing value and unit for a crop, attached to a parent row of a named type, with an
 * ExistsInDatabase flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IRowSpacing
    {
        Guid RowSpacingID { get; set; }

        Guid ParentRowID { get; set; }

        string ParentRowType { get; set; }

        Guid CropID { get; set; }

        double RowSpacingValue { get; set; }

        string RowSpacingUnit { get; set; }

        bool ExistsInDatabase { get; set; }
    }
}
