/*
 * Kinds of field file: a SWAT map KMZ or grid, an elevation grid, or a yield map grid.
 */
namespace CropRecordsPCL.Models
{
    public enum FieldFileType
    {
        SwatMapKmz,
        SwatMapGrid,
        ElevationGrid,
        YieldMapGrid
    }
}
