/*
 * Holds one named value for a packed bubble chart. The constructor sets only Name and Value, so
 * Radius starts at 0 and Position at the origin.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BubbleChart
{
    public class BubbleItem
    {
        public string Name { get; set; }
        public double Value { get; set; }
        public double Radius { get; set; }
        public SKPoint Position { get; set; }

        public BubbleItem(string name, double value)
        {
            Name = name;
            Value = value;
            Radius = 0;
            Position = new SKPoint(0, 0);
        }
    }
}
