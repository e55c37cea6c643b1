/*
 * Returns a row spacing in inches. A unit of exactly "cm" is multiplied by 0.393701, so 76.2 cm
 * gives about 30; any other unit, including "CM", is returned unchanged.
 */
namespace CropRecordsPCL.Models.RowSpacings;

public static class IRowSpacing_Manager
{
    private const double CentimeterToInchRatio = 0.393701;

    public static double GetRowSpacingInInches(this IRowSpacing rowSpacing)
    {
        return rowSpacing.RowSpacingUnit == "cm"
            ? rowSpacing.RowSpacingValue * CentimeterToInchRatio
            : rowSpacing.RowSpacingValue;
    }
}
