/*
 * A plain holder for a map overlay's image file path, its latitude/longitude bounds and layer
 * name, all starting empty or zero.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;

namespace DalbeZo.Maps
{
    public class MapOverlayDefinition
    {
        public FilePathApp filePath = new FilePathApp("");
        public double minimumLatitude = 0;
        public double maximumLatitude = 0;
        public double minimumLongitude = 0;
        public double maximumLongitude = 0;
        public string mapLayerName = "";

    }
}
