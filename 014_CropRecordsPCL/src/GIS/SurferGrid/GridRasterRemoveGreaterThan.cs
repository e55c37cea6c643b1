/*
 * Returns a clone of a raster in which every pixel above the threshold is set to the raster's null
 * value, leaving the source as it was.
 */
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridRasterRemoveGreaterThan
    {
        public static GridRaster CloneAndRemoveGreaterThan(this GridRaster gridRaster, double removeGreaterThan)
        {
            GridRaster newRaster = GridRasterClone.Clone(gridRaster);
            for (int x = 0; x < newRaster.XCols; x++)
            {
                for (int y = 0; y < newRaster.YRows; y++)
                {
                    // The test is strict, so a pixel equal to removeGreaterThan is kept: with a
                    // threshold of 10, a 10 stays and a 10.5 is nulled.
                    if (newRaster[x, y] > removeGreaterThan)
                    {
                        newRaster[x, y] = newRaster.NullValueFloat;     //setting to null will remove the object from drawing on the pixelgridtable
                    }
                }
            }

            return newRaster;

        }
    }
}
