/*
 * Averages the non-null values in a square window of raster cells around one pixel.
 */
namespace CropRecordsPCL.GIS.SurferGrid;
    
public static class GridRasterAverageValueNearPixelCalculator
{
    public static double getAverageValueNearPixel(this GridRaster gridRaster, int xi, int yi, int pixelRadius)
    {
        var xLo = xi - pixelRadius;
        var xHi = xi + pixelRadius;
        var yLo = yi - pixelRadius;
        var yHi = yi + pixelRadius;

        // The window is clipped to the raster, so xi 0 with radius 2 covers columns 0 to 2.
        if(xLo < 0) xLo = 0;
        if (yLo < 0) yLo = 0;
        if(xHi > gridRaster.XCols - 1) xHi = gridRaster.XCols - 1;
        if(yHi > gridRaster.YRows - 1) yHi = gridRaster.YRows - 1;
        
        double runningSum = 0;
        double numForAvg = 0;
        for (var xx = xLo; xx <= xHi; xx++)
        {
            for (var yy = yLo; yy <= yHi; yy++)
            {
                if (gridRaster[xx, yy] != gridRaster.NullValueFloat)
                {
                    runningSum += gridRaster[xx, yy];
                    numForAvg++;
                }
            }
        }
        // Cells exactly equal to NullValueFloat are skipped. If every cell in the window is
        // skipped, 0/0 gives NaN.
        return runningSum / numForAvg;
    }
}
