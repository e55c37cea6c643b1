/*
 * A named soil test field area with a sort order and an obsolete flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ISoilTestFieldAreaProperties
    {
        Guid SoilTestFieldAreaID { get; set; }
        string FieldArea { get; set; }
        bool Obsolete { get; set; }
        long SortOrder { get; set; }
    }
}
