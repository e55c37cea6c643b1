/*
 * Writes the yield-versus-target legend image by pairing the colors from
 * ActualvsTargetYieldMapLegendColors with nine range labels and passing both to
 * MapLegendWithLabelsGenerator.
 */
using CropRecordsPCL.GIS;
using System.Collections.Generic;
using CropRecordsPCL.SwatMaps;

namespace CropRecordsPCL.TalreVans
{
    public class TargetYieldAchievedLegendGenerator
    {
        public void Generate(string filePath)
        {
            var legendGenerator = new MapLegendWithLabelsGenerator();
            var colors = ActualvsTargetYieldMapLegendColors.GetColors();
            var legend =  new List<string>() { "< 30",  "30-50",  "50-70",  "70-90" ,
                "90-110", "110-130", "130-150", "150-170", "> 170"   };

            legendGenerator.GenerateLegend(colors, legend, filePath);
        }
    }
}
