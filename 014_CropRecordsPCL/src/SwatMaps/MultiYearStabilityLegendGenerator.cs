/*
 * Produces the stability legend by handing the multi-zone labelled legend generator three things:
 * ten blank value strings, zone names that are blank except "High" first and "Low" last, and the
 * stability palette. It then returns true.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;
using CropRecordsPCL.TalreVans;


namespace CropRecordsPCL.SwatMaps
{
    [SRDISingleton]
    public class MultiYearStabilityLegendGenerator
    {
        public bool GenerateLegend(string filePath)
        {
            var generator = new MultiZoneColoredMapLegendWithLabelsGenerator();
            var zoneYields = new List<string>() { "", "", "", "", "", "", "", "", "", "" };
            var zoneNames = new List<string>() {"High", "", "", "", "", "", "", "", "", "Low"};
            generator.GenerateMultiZoneLegend(zoneYields, zoneNames, MultiYearStabilityColors.MultiYearStabilitySkColors(),
                "", filePath, "", 70, false);

            return true;
        }
    }
}
