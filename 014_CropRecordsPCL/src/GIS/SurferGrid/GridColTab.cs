/*
 * Holds a grid's colour table: a colour count, the colours, and four raw leading bytes.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridColTab
    {
        public int NumberOfDistinctColors { get; set; }

        public List<SKColor> Colors { get; set; } = new List<SKColor>();

        public byte[] FirstFourBytes = new byte[4];
    }
}
