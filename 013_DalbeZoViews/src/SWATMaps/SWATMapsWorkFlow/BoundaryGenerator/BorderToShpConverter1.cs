/*
 * Writes the rings produced by border extraction to a shapefile on disk. It makes one pass over
 * the borders and then one save call through the injected ICRIO and server connection.
 */
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.LorbeBex;
using GeoLibrary.Model;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.BoundaryGenerator
{
    [SRDISingleton]
    public class BorderToShpConverter1
    {
        private MELLAREXServerConnection _serverConnection;
        private ICRIO _crio;

        public BorderToShpConverter1(MELLAREXServerConnection serverConnection,
          ICRIO crio)
        {
            _serverConnection = serverConnection;
            _crio = crio;
        }

        /// <summary>
        /// Each border becomes one single-ring polygon in a PolyLine shapefile. Points are written
        /// lon,lat (x,y), which is the reverse of LorbebexFieldPoint's lat,lon order.
        /// </summary>
        public async Task ExportBordersAsShapeFile(List<List<LorbebexFieldPoint>> borders, string shpfilepath)
        {
            var shp = new ShapeFile
            {
                ShapeType = ShapeType.PolyLine
            };

            foreach (var border in borders)
            {
                var points = new List<Point>();
                foreach (var field in border)
                {
                    var p = new Point(field.lon, field.lat);
                    points.Add(p);
                }

                // The ring is passed as given and is closed only if its first point is repeated at
                // the end, as it is in GetBorders' output.
                var ls = new LineString(points.ToArray());

                var poly = new Polygon(new List<LineString> { ls });

                shp.polygons.Add(poly);
            }

            // An empty borders list still reaches this save, with no polygons added.
            await shp.SavePolygonShapefileToFile(_crio, new FilePathApp(shpfilepath), _serverConnection);
        }
    }
}
