/*
 * Pixel counter for one zone. AddPixel ignores the pixel value, and Acres is set only when
 * SetAcresPerPixel multiplies the count.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class SwatMapGridZoneAcresStats
{
    public int Zone { get; }
    public long NumberOfPixels { get; private set; }
    public double Acres { get; set; }

    public SwatMapGridZoneAcresStats(int zone)
    {
        Zone = zone;
    }

    public void AddPixel(double pixelValue)
    {
        NumberOfPixels++;
    }

    public void SetAcresPerPixel(double acresPerPixel)
    {
        Acres = acresPerPixel * NumberOfPixels;
    }
}
