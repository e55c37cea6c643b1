/*
 * Fills a GridGDWData from a ten-line text file, placing one raw string per line in a fixed order.
 */
using System.IO;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWDataLoader
    {
        

        public static void Load(this GridGDWData gridGdwData, string fileName)
        {
            // A missing file returns silently and leaves the constructor defaults in place.
            if (!File.Exists(fileName)) return;

            // A file with fewer than ten lines throws on indexing. Any extra lines are ignored.
            string[] data = File.ReadAllLines(fileName);

            gridGdwData.XResolution = data[0];
            gridGdwData.Line2 = data[1];
            gridGdwData.Line3 = data[2];
            gridGdwData.YResolution = data[3];
            gridGdwData.Easting = data[4];
            gridGdwData.Northing = data[5];
            gridGdwData.MinDataValue = data[6];
            gridGdwData.MaxDataValue = data[7];
            gridGdwData.Units = data[8];
            gridGdwData.DecimalPrecision = data[9];

        }

    }

}
