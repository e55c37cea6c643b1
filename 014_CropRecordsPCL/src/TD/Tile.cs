using CropRecordsPCL.GIS;

namespace CropRecordsPCL.TD
{
    /// <summary>
    /// A square map tile.
    /// </summary>
    public static class Tile
    {
        /// <summary>
        /// The width and height of a tile image in pixels.
        /// </summary>
        public const int Size = CRTilePosition.ImageWidth;
    }
}
