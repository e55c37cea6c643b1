/*
 * Holds one row of pixel colors at a single latitude, spaced evenly from West to East.
 */
using System.Drawing;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class Band
{
    public int BandIndex { get; set; }
    public int PixelCount { get; set; }
    public double Latitude { get; set; }
    public double West { get; set; }
    public double East { get; set; }
    public List<Color> pixels { get; set; }

    public double GetPixelLongitude(int pixelIndex)
    {
        // Pixel 0 maps to West and pixel PixelCount - 1 maps to East.
        return West + (East - West) / (PixelCount - 1) * pixelIndex;
    }
}
