using System.Collections.Generic;
using CropRecordsPCL.Helper;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    /// <summary>
    /// Text colour and ordered colour stops for a legend.
    /// </summary>
    public class LegendStyle
    {
        public SKColor TextColor { get; set; }
        public List<SKColor> ColorGroups { get; set; } = new List<SKColor>();
    }
}
