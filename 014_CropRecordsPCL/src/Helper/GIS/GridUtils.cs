/*
 * Reads a GDW text file into a GridGDWData object by copying its first ten lines, in order, into
 * string properties without parsing them. A missing file yields an empty GridGDWData instead of an
 * error.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.IO;

namespace CropRecordsPCL.Helper.GIS
{
    public static class GridUtils
    {
        #region Load GDW File
        public static GridGDWData LoadGdw(string fileName)
        {
            GridGDWData gridGDWData = new GridGDWData();

            if (!File.Exists(fileName))
            {
                return gridGDWData;
            }

            // A file with fewer than ten lines makes the indexing below throw
            // IndexOutOfRangeException.
            string[] lines = File.ReadAllLines(fileName);
            gridGDWData.XResolution = lines[0];
            gridGDWData.Line2 = lines[1];
            gridGDWData.Line3 = lines[2];
            gridGDWData.YResolution = lines[3];
            gridGDWData.Easting = lines[4];
            gridGDWData.Northing = lines[5];
            gridGDWData.MinDataValue = lines[6];
            gridGDWData.MaxDataValue = lines[7];
            gridGDWData.Units = lines[8];
            gridGDWData.DecimalPrecision = lines[9];

            return gridGDWData;
        }
        #endregion
    }
}
