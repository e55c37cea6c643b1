/*
 * Water content legend. With the base flag at its default, the inherited SetStandardLegendTitle
 * sets the title.
 */
namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_WaterContent : LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations
{
    public LegendType_WaterContent(CreateLegendTypeArgs args) : base(LegendType.UpdateArgsLegendTitle(args, "Water Content"),
        "Water Content")
    {
    }
}
