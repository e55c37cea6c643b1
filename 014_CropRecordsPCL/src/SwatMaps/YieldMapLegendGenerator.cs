/*
 * Turns a list of zone yields into whole-number strings, so 152.6 becomes "153". It passes them,
 * together with the standard ten-zone palette, the unit and filePath, to the multi-zone legend
 * generator, then returns true.
 */
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using SkiaSharp;
using CropRecordsPCL.Helper;
using CropRecordsPCL.TalreVans;


namespace CropRecordsPCL.SwatMaps
{
    public class YieldMapLegendGenerator
    {
        private const int _boxHeight = 40;
        private const int _boxWidth = 50;
        private const int _rightColumnWidth = 80;
        private const int _titleBarHeight = 27;
        public bool GenerateLegend(List<double> yields, string yieldUnit, string filePath)
        {
            var generator = new MultiZoneColoredMapLegendGenerator();
            var zoneYields = new List<string>();
            foreach (var yield in yields)
            {
                zoneYields.Add(yield.ToString("0"));
            }
            generator.GenerateMultiZoneLegend(zoneYields, SwatMapColors.Standard10ZoneSkColors(), yieldUnit, filePath);

            return true;
        }
    }
}
