/*
 * Builds a multi-year yield map from three or more crop years. Each reprojected yield grid is
 * normalized and scaled by 100, the grids are averaged into one, and a fixed thematic range colors
 * it into a JPG at filePath. When SaveYieldGrids is set, the path of a .grd under the field
 * topic's folder is listed in the result, and the averaged grid is saved there unless DryRun is
 * set.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges.MultiYearYieldMap;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace CropRecordsPCL.SwatMaps
{
    [SRDISingleton]
    public class MultiYearYieldMapGenerator
    {
        public AutoGenerateYPPResult GenerateMap(AutoGenerateYPPSettings autoGenerateYppSettings,
            string filePath, List<CropYearAndYieldGrid> cropYearAndYieldGrids, IFileSyncTopicBase gkFieldTopic)
        {
            var generateYppResult = new AutoGenerateYPPResult();

            // With two or fewer years, an empty result is returned and no image is written.
            if (cropYearAndYieldGrids.Count <= 2) { return generateYppResult; }
            var grids = GetListOfNormalizedYieldMapGrids(cropYearAndYieldGrids);
            var averageYieldsBlurred = GridsAverager.AverageGrids(grids, true);
            averageYieldsBlurred.DecimalPrecision = 2;
            averageYieldsBlurred.Units = "bu/Ac";
            // Unlike the stability map, this range takes no input from the grid being drawn; it is
            // reused for the .grd save.
            var gridThematicRange = MultiYearYieldMapGridThematicRanges.GetGridThematicRange();
            IGridColorMapper gridColorMapper = new GridColorMapper_ThematicRange(gridThematicRange);
            SurferGridToBitmapConverter.SaveAsJpg(averageYieldsBlurred, gridColorMapper, filePath);

            if (autoGenerateYppSettings.SaveYieldGrids)
            {
                var endYear = cropYearAndYieldGrids.Max(t => t.CropYear) - 2000;
                var startYear = cropYearAndYieldGrids.Min(t => t.CropYear) - 2000;
                var yearsString = endYear == startYear ? $"{endYear}" : $"{startYear}-{endYear}";

                // No space separates the name from the years: 2019 to 2023 gives "Multi Year
                // Yield19-23", then the suffix and ".grd". gkFieldTopic must implement
                // IFileSyncTopic, or reading FolderPath throws.
                var path = Path.Combine((gkFieldTopic as IFileSyncTopic).FolderPath.ToString(), "Yield", "Multi Year Yield",
                    "Multi Year Yield" + yearsString +
                    autoGenerateYppSettings.GridSavingSuffix + ".grd");
                generateYppResult.FilesChanged.Add(path);
                if (!autoGenerateYppSettings.DryRun)
                {
                    GridSaver.SaveGridWithGridThematicRange(averageYieldsBlurred, path, true, gridThematicRange);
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
