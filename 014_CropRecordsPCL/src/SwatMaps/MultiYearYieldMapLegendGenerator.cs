/*
 * Produces the multi-year yield legend using the multi-zone labelled legend generator. It passes
 * ten range names from " < 70" to "> 150" in steps of ten, blank value strings, the yield palette
 * and a "%" unit, then returns true.
 */
using CropRecordsPCL.Helper;
using SkiaSharp;
using System.Collections.Generic;
using CropRecordsPCL.TalreVans;


namespace CropRecordsPCL.SwatMaps
{
    [SRDISingleton]
    public class MultiYearYieldMapLegendGenerator
    {
        public bool GenerateLegend(string filePath)
        {
            var generator = new MultiZoneColoredMapLegendWithLabelsGenerator();
            var zoneYields = new List<string>() { "", "", "", "", "", "", "", "", "", "" };
            var zoneNames = new List<string>() {" < 70", "70-80", "80-90", "90-100", "100-110", "110-120", "120-130", "130-140", "140-150", "> 150"};
            generator.GenerateMultiZoneLegend(zoneYields, zoneNames, MultiYearYieldMapColors.MultiYearYieldMapSkColors(),
                "%", filePath, "", 100, false);

            return true;
        }
    }
}
