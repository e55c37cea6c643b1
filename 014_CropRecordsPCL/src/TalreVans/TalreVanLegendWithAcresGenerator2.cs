/*
 * Produces the same ten-zone area legend as TalreVanLegendWithAcresGenerator but hands the drawing
 * to MultiZoneColoredMapLegendWithLabelsGenerator in its vertical layout. Zone numbers are passed
 * as values and formatted areas as labels.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.SwatMaps;

namespace CropRecordsPCL.TalreVans
{
    public class TalreVanLegendWithAcresGenerator2
    {
        private const int boxHeight = 40;
        private const int boxWidth = 50;
        private const int rightColumnWidth = 80;
        private const int titleBarHeight = 27;

        public bool GenerateLegendFromFieldVRDefault(IFieldVRDefault fieldVrDefault, string areaUnit, string filePath)
        {
            var zoneAcres = FieldVRDefaultToZoneAcres.GetZoneAcres(fieldVrDefault);
            return GenerateLegend(zoneAcres, areaUnit, filePath);
        }

        /// <summary>
        /// Reads AcresByZone at indices 0 to 9, so the stats must cover ten zones.
        /// </summary>
        public bool GenerateLegendFromTalreVanGrid(SwatMapGrid talreVanGrid, string areaUnit, string filePath)
        {
            var zoneAcres = new List<double>();
            var talreVanGridAcresStats = SwatMapGridAcresStatsCalculator.CalculateAcresStats(talreVanGrid);
            for (int zone = 1; zone <= 10; zone++)
            {
                zoneAcres.Add(talreVanGridAcresStats.AcresByZone[zone - 1].Acres);
            }

            return GenerateLegend(zoneAcres, areaUnit, filePath);
        }

        public bool GenerateLegend(List<double> zoneAcres, string areaUnit, string filePath)
        {

			string areaUnitHeading = AcresConverter.AcresUnitHeading(areaUnit);

		    var legendGenerator = new MultiZoneColoredMapLegendWithLabelsGenerator();
            var zoneValues = new List<string>() { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
            // The "0.#" format drops a zero decimal: 12.0 becomes 12 and 12.34 becomes 12.3.
            var zoneLabels = zoneAcres.Select(d => d.ToString("0.#")).ToList();
            var colors = TalreVanColors.Standard10ZoneSkColors();
            var rightColumnWidth = 100;
            // Ten values and ten colors always pass the count checks of the generator called here,
            // and the area list needs at least ten entries. The canvas is 160 x 427, with the
            // label column centred at x 105.
            legendGenerator.GenerateMultiZoneLegend(zoneValues, zoneLabels, colors, "Zone", filePath, areaUnitHeading, rightColumnWidth);

            return true;
        }
    }
}
