/*
 * Writes the ten GDW strings as lines, in the same order GridGDWDataLoader.Load reads them back.
 */
using System.IO;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWDataSaver
    {
        /// <summary>
        /// Saves the GridDataWindow file
        /// </summary>
        public static void SaveGDWData(this GridGDWData gridGdwData, string fileName)
        {
            // The file is created or overwritten. Each value is written exactly as stored, with no
            // parsing or formatting, so callers must format the numbers before they reach this
            // method.
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                writer.WriteLine(gridGdwData.XResolution);
                writer.WriteLine(gridGdwData.Line2);
                writer.WriteLine(gridGdwData.Line3);
                writer.WriteLine(gridGdwData.YResolution);
                writer.WriteLine(gridGdwData.Easting);
                writer.WriteLine(gridGdwData.Northing);
                writer.WriteLine(gridGdwData.MinDataValue);
                writer.WriteLine(gridGdwData.MaxDataValue);
                writer.WriteLine(gridGdwData.Units);
                writer.WriteLine(gridGdwData.DecimalPrecision);
                writer.Close();
            }
        }
    }
}
