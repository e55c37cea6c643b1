/*
 * Sets the logical sizes of the distribution table and turns them into pixel dimensions by
 * multiplying by ScaleFactor. The row height shrinks as the row count grows, so tall tables stay
 * close to a fixed aspect ratio.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldDistributionByZoneChart;

public class YieldDistributionByZoneChartParameters
{
    public float ScaleFactor { get; set; } = 2.5f;
    public int FieldNameColumnWidth { get; set; } = 350;
    public int ZoneColumnWidth { get; set; } = 110;
    public int RowHeight { get; set; } = 40;
    public int HeaderHeight { get; set; } = 48;
    public int TitleSectionHeight { get; set; } = 80;
    public int DescriptionSectionHeight { get; set; } = 55;
    public int SuperHeaderHeight { get; set; } = 34;
    public int Padding { get; set; } = 10;

    public int CalculateImageWidth()
    {
        // With the defaults, (350 + 1100 + 10) × 2.5 gives 3650 pixels.
        return (int)((FieldNameColumnWidth + (10 * ZoneColumnWidth) + Padding) * ScaleFactor);
    }

    public int GetRowHeight(int rowCount)
    {
        // Target: chart height should be ~1.1x its width to avoid viewport scrolling
        float logicalWidth = (FieldNameColumnWidth + (10 * ZoneColumnWidth) + Padding) * 1.1f;
        float targetLogicalHeight = logicalWidth;
        float fixedStuff = TitleSectionHeight + SuperHeaderHeight + HeaderHeight + DescriptionSectionHeight;
        // With the defaults, the target is 1606, the fixed sections take 217, and 1389 is left for
        // rows. For example, 50 rows gives 27 pixels each. With 10 rows the result of 138 is
        // capped to RowHeight, and the result is never below 18.
        int calculatedRowHeight = (int)((targetLogicalHeight - fixedStuff) / rowCount);
        return Math.Min(RowHeight, Math.Max(18, calculatedRowHeight));
    }

    public int CalculateTotalHeight(int rowCount)
    {
        int rowHeight = GetRowHeight(rowCount);
        // Uses the same clamped row height as GetRowHeight, so the bitmap height matches the rows
        // that are drawn.
        return (int)((TitleSectionHeight + SuperHeaderHeight + HeaderHeight + (rowCount * rowHeight) + DescriptionSectionHeight) * ScaleFactor);
    }
}
