/*
 * Holds how grid values map to colours: an optional range, 255 ranges by default and a Rainbow
 * colour map. The cloner copies every property into a new instance.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridLegendSettings
    {
        public GridColorRange? ColorMapRange { set; get; } = null;
        public int NumberOfRanges { set; get; } = 255;
        public GridColorMapMode ColorMapMode { set; get; }
        public GridColorMapTypes ColorMap { get; set; } = GridColorMapTypes.Rainbow;
    }
    public static class GridLegendSettingsCloner
    {
        public static GridLegendSettings Clone(this GridLegendSettings settings)
        {
            // The range is deep-copied through its own Clone when present and stays null
            // otherwise.
            return new GridLegendSettings
            {
                ColorMap = settings.ColorMap,
                ColorMapMode = settings.ColorMapMode,
                ColorMapRange = settings.ColorMapRange?.Clone(),
                NumberOfRanges = settings.NumberOfRanges
            };
        }
    }
}
