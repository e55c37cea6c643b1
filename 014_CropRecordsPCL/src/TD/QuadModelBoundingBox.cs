/*
 * Geographic box given by its north, south, west and east edges. It is built either from raw
 * degrees or from a tile's x, y and zoom, and has helpers for its rectangle, centre and size.
 */
using System.Drawing;

namespace CropRecordsPCL.TD
{
    public class QuadModelBoundingBox
    {
        public QuadModelBoundingBox(double north, double south, double west, double east)
        {
            North = north;
            South = south;
            East = east;
            West = west;
        }

        public double North { get; set; }
        public double South { get; set; }
        public double East { get; set; }
        public double West { get; set; }

        public int Zoom { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

        /// <summary>
        /// Tile row y supplies the north edge and row y+1 the south edge; column x supplies the
        /// west edge and x+1 the east edge. The box therefore spans one tile.
        /// </summary>
        public QuadModelBoundingBox(int x, int y, int zoom)
            : this(
                CropRecordsPCL.GIS.CRWebMercator.GetLatitudeFromTile(y, zoom),
                CropRecordsPCL.GIS.CRWebMercator.GetLatitudeFromTile(y + 1, zoom),
                CropRecordsPCL.GIS.CRWebMercator.GetLongitudeFromTile(x, zoom),
                CropRecordsPCL.GIS.CRWebMercator.GetLongitudeFromTile(x + 1, zoom))
        {
            Zoom = zoom;
            X = x;
            Y = y;
        }

        public RectangleF GetRectangle()
        {
            // Y is negated so that north is the smaller coordinate. Example: N 10, S 5, W 20, E 30
            // gives X 20, Y -10, width 10, height 5. Pick negates latitude the same way.
            return new RectangleF((float)West, -(float)North, (float)(East - West), (float)(North - South));
        }

        public SRVectorD3 GetCenter()
        {
            return new SRVectorD3((East + West) / 2, (North + South) / 2, 0);
        }

        public SRVectorD3 GetSize()
        {
            return new SRVectorD3(East - West, North - South, 0);
        }

        public SRVectorD3 GetHalfSize()
        {
            return new SRVectorD3((East - West) / 2, (North - South) / 2, 0);
        }

        public override string ToString()
        {
            return "N: " + North + " S: " + South + " W: " + West + " E: " + East;
        }
    }
}
