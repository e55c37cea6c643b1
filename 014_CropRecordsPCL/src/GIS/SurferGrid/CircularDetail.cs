/*
 * Bundles the blobs, grid points, pixel raster, per-blob details and zone number for one zone into
 * a serializable record. The constructor stores the references it is given, so the caller and this
 * object share the same lists and array.
 */
using CropRecordsPCL.Images;

namespace CropRecordsPCL.GIS.SurferGrid
{
    [Serializable]
    public class CircularDetail
    {
        public List<CRBlob> blobs = new List<CRBlob>();
        public List<GridPoint> gridpoints = new List<GridPoint>();
        public CR_RasterPixel[,] pixelArray;
        public List<BlobDetail> blobDetail = new List<BlobDetail>();
        public int zone;
        /// <summary>
        /// subZone is not set by the constructor and stays 0 until assigned; subZoneResolution
        /// starts at 0.01.
        /// </summary>
        public double subZone;
        public double subZoneResolution = .01;

        public CircularDetail(List<CRBlob> Blobs, List<GridPoint>  GridPoints, CR_RasterPixel[,] PixelArray, List<BlobDetail>  BlobDetails, int Zone)
        {
            blobs = Blobs;
            gridpoints = GridPoints;
            pixelArray = PixelArray;
            blobDetail = BlobDetails;
            zone = Zone;
        }
    }
}
