/*
 * Builds a multi-year stability map. Each crop year's reprojected yield grid is normalized and
 * scaled by 100, and the injected calculator turns that list into one coefficient-of-variation
 * grid. A two-standard-deviation thematic range then colors this grid into a JPG at filePath. When
 * SaveYieldGrids is set, the same grid is also written as a .grd under the field topic's folder
 * and its path is reported in the result. The JPG is written even during a dry run; only the .grd
 * write is skipped.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges.MultiYearYieldMap;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram;
using NLog;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CropRecordsPCL.SwatMaps
{
    [SRDISingleton]
    public class MultiYearStabilityMapGenerator
    {
        private readonly GridsCoefficientOfVariationCalculator _gridsCoefficientOfVariationCalculator;

        public MultiYearStabilityMapGenerator(GridsCoefficientOfVariationCalculator gridsCoefficientOfVariationCalculator)
        {
            _gridsCoefficientOfVariationCalculator = gridsCoefficientOfVariationCalculator;
        }

        public AutoGenerateYPPResult GenerateMap(AutoGenerateYPPSettings autoGenerateYppSettings,
            string filePath, List<CropYearAndYieldGrid> cropYearAndYieldGrids, IFileSyncTopicBase gkFieldTopic)
        {
            var generateYppResult = new AutoGenerateYPPResult();
            var grids = GetListOfNormalizedYieldMapGrids(cropYearAndYieldGrids);
            var cvGrid =
                _gridsCoefficientOfVariationCalculator.CalculateCoefficientOfVariationOfGrids(grids);

            var thematicRangeType = ThematicRangeType.TwoStdDev;
            // The range is derived from the CV grid itself and is used both for the JPG colors and
            // for the .grd save, so the two outputs share one color scale.
            var gridThematicRange = GridThematicRangeFinder.GetGridThematicRange(cvGrid, GridColorMapTypes.SWATStability,
                255, thematicRangeType, false);
            IGridColorMapper gridColorMapper = new GridColorMapper_ThematicRange(gridThematicRange);
            cvGrid.DecimalPrecision = 2;
            cvGrid.Units = "units";
            SurferGridToBitmapConverter.SaveAsJpg(cvGrid, gridColorMapper, filePath);

            if (autoGenerateYppSettings.SaveYieldGrids)
            {
                // Years are written as two digits: grids from 2019 to 2023 give "19-23", and a
                // single year 2023 gives "23". Max and Min throw on an empty list.
                var endYear = cropYearAndYieldGrids.Max(t => t.CropYear) - 2000;
                var startYear = cropYearAndYieldGrids.Min(t => t.CropYear) - 2000;
                var yearsString = endYear == startYear ? $"{endYear}" : $"{startYear}-{endYear}";

                // gkFieldTopic must implement IFileSyncTopic; otherwise the as cast yields null
                // and reading FolderPath throws. An example file name is "Stability 19-23", then
                // the suffix and ".grd", placed in Yield/Multi Year Yield.
                var path = Path.Combine((gkFieldTopic as IFileSyncTopic).FolderPath.ToString(), "Yield", "Multi Year Yield",
                    "Stability " + yearsString +
                    autoGenerateYppSettings.GridSavingSuffix + ".grd");
                // The path is added before the DryRun check, so a dry run still lists the file it
                // would write.
                generateYppResult.FilesChanged.Add(path);
                if (!autoGenerateYppSettings.DryRun && autoGenerateYppSettings.SaveYieldGrids)
                {
                    GridSaver.SaveGridWithGridThematicRange(cvGrid, path, true, gridThematicRange);
                }
            }

            return generateYppResult;
        }

        private static List<NormalizedYieldMapGrid> GetListOfNormalizedYieldMapGrids(
            List<CropYearAndYieldGrid> cropYearAndYieldGrids)
        {
            var grids = new List<NormalizedYieldMapGrid>();

            foreach (var grid in cropYearAndYieldGrids)
            {
                grids.Add(
                    grid.YieldGridReprojected
                        .Normalize()
                        .MultiplyValuesOfThisGridBy(100));
            }

            return grids;
        }
    }
}
