/*
 * Loads the .gdw sidecar next to a grid file into a GridGDW. It reads the raw lines through
 * GridGDWData and parses them with the invariant culture. Resolutions, origin and precision must
 * parse, while the data range falls back to fixed values when it cannot be parsed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;


namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWLoader
    {


        public static void Load(this GridGDW gridGdw, string gridFileName)
        {
            // The sidecar path keeps the grid's directory and base name. For example,
            // "fields/a.grd" becomes "fields/a.gdw".
            string pathWithoutExtension = Path.Combine(Path.GetDirectoryName(gridFileName), Path.GetFileNameWithoutExtension(gridFileName));
            string gdwFileName = pathWithoutExtension + ".gdw";
            // A missing sidecar throws here, whereas GridGDWData.Load on its own would just
            // return.
            if (!File.Exists(gdwFileName)) throw new Exception("Error 7AOSedW94DhTsEuJ5CE5: The file " + gdwFileName + " does not exist, can't load.");

            GridGDWData loadedData = new GridGDWData();
            loadedData.Load(gdwFileName);


            // Parse throws FormatException on text it cannot read, so a malformed resolution,
            // origin or precision stops the load.
            gridGdw.Xres = float.Parse(loadedData.XResolution, CultureInfo.InvariantCulture);
            gridGdw.Yres = float.Parse(loadedData.YResolution, CultureInfo.InvariantCulture);
            gridGdw.Easting = double.Parse(loadedData.Easting, CultureInfo.InvariantCulture);
            gridGdw.Northing = double.Parse(loadedData.Northing, CultureInfo.InvariantCulture);

            gridGdw.MinDataValue = CalculateZlo(loadedData.MinDataValue);
            gridGdw.MaxDataValue = CalculateZhi(loadedData.MaxDataValue);
            // Only the exact text "feet below" is mapped to "feet". Any other unit is kept as
            // written.
            gridGdw.Units = loadedData.Units == "feet below" ? "feet" : loadedData.Units; // fix for old bug where feet below was getting written to GDW.

            gridGdw.DecimalPrecision = Int32.Parse(loadedData.DecimalPrecision, CultureInfo.InvariantCulture);
        }



        /// <summary>
        /// Text that cannot be parsed yields double.MinValue for the high and double.MaxValue for
        /// the low. The result is an inverted range that any real value lies outside.
        /// </summary>
        private static double CalculateZhi(string zhi)
        {
            if (double.TryParse(zhi, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double parsedZhi))
            {
                return parsedZhi;
            }

            return double.MinValue; 
        }

        private static double CalculateZlo(string zlo)
        {
            if (double.TryParse(zlo, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double parsedZlo))
            {
                return parsedZlo;
            }

            return double.MaxValue; 
        }
    }
}
