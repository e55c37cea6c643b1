/*
 * Mutable value type for one raster pixel, holding an on flag, row, column, box size and blob
 * number.
 */
namespace CropRecordsPCL.Images
{
    public struct CR_RasterPixel
    {
        public bool On;
        public short boxsize;
        public int row;
        public int col;
        public int blobNumber;
    }
}
