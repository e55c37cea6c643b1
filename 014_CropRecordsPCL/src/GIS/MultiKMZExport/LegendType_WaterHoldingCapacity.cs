/*
 * Water holding capacity legend. The base flag defaults to true, so the inherited
 * SetStandardLegendTitle picks the title, not the passed text.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_WaterHoldingCapacity : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
{
    public LegendType_WaterHoldingCapacity(CreateLegendTypeArgs args) : base(
        LegendType.UpdateArgsLegendTitle(args, "Water Holding Capacity"), "Water Holding Capacity")
    {
    }
}
