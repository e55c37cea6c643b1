/*
 * Declares a mapping from one grid value to a SkiaSharp color.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap
{
    public interface IGridColorMapper
    {
        SKColor GetSKColorForValue(double value);
    }
}
