using CropRecordsPCL.Helper;
using CropRecordsPCL.Images;
using Newtonsoft.Json;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Gives SHA-256 hashes of a grid's JSON-serialized value raster or point array. Two grids with
    /// the same serialized content give the same hash, which lets tests compare them.
    /// </summary>
    public static class GridUnitTestHashes
    {
        public static string Double2DArraySHA256Hash(this Grid grid)
        {
            return Hash.ComputeSha256Hash(JsonConvert.SerializeObject(grid.MakeGridRaster().LookupTable)); 
        }

        public static string Point2DArraySHA256Hash(this Grid grid)
        {
            return Hash.ComputeSha256Hash(JsonConvert.SerializeObject(GridPoint2DCollectionFactory.Make2DPointArrayByReferenceFromGridParallel(grid).GridPoints));
        }
    }
}
