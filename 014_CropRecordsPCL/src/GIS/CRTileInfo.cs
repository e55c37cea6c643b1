/*
 * Whole tile column, row and zoom, produced from a CRTilePosition by truncating its values in
 * TileInfo.
 */
namespace CropRecordsPCL.GIS
{
    public struct CRTileInfo
    {
        public CRTileInfo(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
    }
}
