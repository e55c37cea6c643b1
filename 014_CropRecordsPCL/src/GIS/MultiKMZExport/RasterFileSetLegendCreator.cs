/*
 * Renders a legend bitmap for a raster with SkiaSharp. It gathers naming details and a color count
 * from the RasterFileSet and lets LegendType_Factory choose a legend type. LegendCreator then
 * draws it, and white pixels are recolored for non-black backgrounds. The result is null when the
 * raster has no color groups and its name is not recognized as a SWAT map or zone map.
 */
using CropRecordsPCL.GIS.SurferGrid;
using SkiaSharp;
using System.IO;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public static class RasterFileSetLegendCreator
    {
        /// <summary>
        /// This creates the legend image that will appear in the scene of the app if/when the GRID is loaded
        /// in the 3d scene.  It will also appear in any KMZ.
        /// </summary>
        /// <param name="rasterFile"></param>
        /// <param name="sceneBackColor"></param>
        /// <param name="colorMapName"></param>
        /// <param name="forceColorLegend"></param>
        /// <param name="legendTitle"></param>
        /// <returns></returns>
        public static SKBitmap? GenerateLegend(RasterFileSet rasterFile, SKColor sceneBackColor, GridColorMapTypes colorMapName = GridColorMapTypes.Unknown, string forceColorLegend = "Default by filename", string legendTitle ="")
        {
            SKBitmap? legendImage = null;
            var MapSupplementaryText = string.Empty;
            var FileName = Path.GetFileName(rasterFile.FileName);
            var BaseFilename = Path.GetFileNameWithoutExtension(rasterFile.FileName);
            var AlternateFileName = string.Empty;
            // Starts from the number of discrete colors in ColorGroups; SWAT map or zone names
            // override this to 10 below.
            int Numcolors = GrdFile.howManyDiscreteColors(rasterFile.ColorGroups);
            bool IsThisATopographyModellerConcavePlanarConvexGrid = false;
            bool IsSwatMapOrZone = CropRecordsPCL.Helper.SWAT.IsSwatMapOrZoneMapName(rasterFile.FileName);
            // With neither color groups nor a SWAT or zone name, no legend is built and null is
            // returned.
            if (rasterFile.ColorGroups.Count > 0 || IsSwatMapOrZone)
            {
                // The SWAT maps are 1 meter grids requiring 10 grayscale colors, but tend to be for large fields, and the default is 10.

                if (IsSwatMapOrZone)
                {
                    Numcolors = 10;
                }
                // MapSupplementaryText, AlternateFileName and the topography flag always reach the
                // factory as empty or false; only the color map, forced legend, title and color
                // count vary with the caller.
                LegendType Legend = LegendType_Factory.CreateLegendType(new CreateLegendTypeArgs()
                {
                    RasterFileSet = rasterFile,
                    LegendSettings = new GridLegendSettings()
                    {
                        ColorMap = colorMapName,
                    },
                    MapSupplementaryText = MapSupplementaryText,
                    FileName = FileName,
                    BaseFilename = BaseFilename,
                    AlternateFileName = AlternateFileName,
                    ForceColorLegend = forceColorLegend,
                    LegendTitle = legendTitle,
                    Numcolors = Numcolors,
                    IsThisATopographyModellerConcavePlanarConvexGrid = IsThisATopographyModellerConcavePlanarConvexGrid
                });

                // Header text is WhiteSmoke on a black scene and black on any other background
                // color.
                var colorTextHeader = sceneBackColor == SKColors.Black ? SKColors.WhiteSmoke : SKColors.Black;

                var LegendSyle = new LegendStyle()
                {
                    ColorGroups = rasterFile.ColorGroups,
                    TextColor = colorTextHeader
                };

                legendImage = LegendCreator.CreateLegendUsingSkiaSharp(Legend, rasterFile, LegendSyle);

                // On a non-black background, every pure opaque white pixel is rewritten with
                // colorTextHeader, which is black in this branch. SKColor equality also compares
                // alpha, so semi-transparent white pixels are left as they are. Each pixel is read
                // and written one at a time.
                if (sceneBackColor != SKColors.Black)
                {
                    for (int i = 0; i < legendImage.Width; i++)
                    {
                        for (int j = 0; j < legendImage.Height; j++)
                        {
                            var color = legendImage.GetPixel(i, j);
                            if (color == SKColors.White)
                            {
                                legendImage.SetPixel(i, j, new SKColor(colorTextHeader.Red, colorTextHeader.Green, colorTextHeader.Blue, color.Alpha));
                            }
                        }
                    }
                }
            }
            return legendImage;
        }
    }
}
