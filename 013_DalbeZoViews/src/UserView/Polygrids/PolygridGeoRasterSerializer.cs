using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace DalbeZo.Views.UserView.Polygrids
{
    /// <summary>
    /// Reads the polygrids that a sample-locations job leaves in its zip (Polygrid.json,
    /// PolygridLite.json) in their simple form: the raster size, its edges, and the cells row by
    /// row as [zone, watershed, landform].
    /// </summary>
    public static class PolygridGeoRasterSerializer
    {
        private class SimpleGeoRaster
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public double LatitudeNorth { get; set; }
            public double LatitudeSouth { get; set; }
            public double LongitudeWest { get; set; }
            public double LongitudeEast { get; set; }
            public uint[][] Cells { get; set; }
        }

        public static GeoRaster<PolygridCell> DeserializeGeoRasterFromSimple(string jsonPath)
        {
            var simple = JsonSerializer.Deserialize<SimpleGeoRaster>(File.ReadAllText(jsonPath));
            var cells = simple.Cells.Select(c => new PolygridCell(c[0], c[1], c[2])).ToArray();
            return new GeoRaster<PolygridCell>(new Raster<PolygridCell>(cells, simple.Width, simple.Height),
                simple.LatitudeNorth, simple.LatitudeSouth, simple.LongitudeWest, simple.LongitudeEast);
        }
    }
}
