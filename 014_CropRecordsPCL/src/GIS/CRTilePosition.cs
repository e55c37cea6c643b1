namespace CropRecordsPCL.GIS
{
    /// <summary>
    /// Fractional tile coordinates. The whole part is the tile and the fraction is the position
    /// inside it. Z is stored as a double but is set from an int zoom.
    /// </summary>
    public class CRTilePosition
    {
        /// <summary>
        /// The width (and height) of a map tile image in pixels.
        /// </summary>
        public const int ImageWidth = 256;

        public CRTilePosition() { }
        public CRTilePosition(double x, double y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
