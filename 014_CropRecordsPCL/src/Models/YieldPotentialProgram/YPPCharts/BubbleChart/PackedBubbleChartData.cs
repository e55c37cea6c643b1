/*
 * Pairs a titled list of bubble items. IsValid rejects a null or empty list and does not check the
 * title.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BubbleChart
{
    public class PackedBubbleChartData
    {
        public List<BubbleItem> Data { get; init; }
        public string Title { get; init; }

        public PackedBubbleChartData(List<BubbleItem> data, string title)
        {
            Data = data;
            Title = title;
        }

        public bool IsValid()
        {
            return Data != null && Data.Count > 0;
        }
    }
}
