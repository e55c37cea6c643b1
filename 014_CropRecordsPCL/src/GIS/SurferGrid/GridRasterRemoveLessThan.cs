/*
 * Returns a clone of a raster in which every pixel below the threshold becomes the null value,
 * leaving the source as it was.
 */
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridRasterRemoveLessThan
    {
        public static GridRaster CloneAndRemoveLessThan(this GridRaster gridRaster, double removeLessThan)
        {
            GridRaster newRaster = GridRasterClone.Clone(gridRaster);
            for (int x = 0; x < newRaster.XCols; x++)
            {
                for (int y = 0; y < newRaster.YRows; y++)
                {
                    // The test is strict: with a threshold of 2, a pixel of 2 is kept and a 1.9 is
                    // nulled.
                    if (newRaster[x, y] < removeLessThan)
                    {
                        newRaster[x, y] = newRaster.NullValueFloat;     //setting to null will remove the object from drawing on the pixelgridtable
                    }
                }
            }

            return newRaster;

        }
    }
}
