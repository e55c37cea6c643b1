/*
 * Builds GDW text from a grid's bounds, spacing, value range, units and precision, then writes it
 * through GridGDWDataSaver. The origin written is the upper-left corner (Xlo, Yhi). Numbers are
 * turned into text with the current culture's ToString.
 */
using System;
using RenraTec.GIS.SurferGrid;


namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWSaver
    {


        /// <summary>
        /// Saves out the gdw file associated with the grid
        /// </summary>
        public static void SaveGDW(this Grid g, string filename)
        {
            // The spacing is span divided by (count − 1). For example, Xlo 0, Xhi 100 and XCols 11
            // give 10. Units of "UNDEFINED" are written as "Feet".
            GridGDWDataSaver.SaveGDWData(new GridGDWData()
            {
                XResolution = g.XResolutionDalvoria.ToString(),
                YResolution = Math.Abs(g.YResolutionDalvoria).ToString(),
                Easting = g.Xlo.ToString(),
                Northing = g.Yhi.ToString(),
                MinDataValue = GetZlo(g),
                MaxDataValue = GetZhi(g),
                Units = g.Units == "UNDEFINED" ? "Feet" : g.Units,
                DecimalPrecision = CalculateDecimalPrecision(g)
            },filename);


        }

        private static string CalculateDecimalPrecision(Grid g)
        {
            // The grid's own precision takes priority whenever it is not NaN. Convert.ToInt16
            // rounds to the nearest integer with ties to even, so 2.6 becomes 3 and 2.5 becomes 2.
            if (Double.IsNaN(g.DecimalPrecision))
            {
                if (!Double.IsNaN(g.GridGdw.DecimalPrecision))
                {
                    return g.GridGdw.DecimalPrecision.ToString();
                }

                return "1";
            }
            return Convert.ToInt16(g.DecimalPrecision).ToString();
        }

        /// <summary>
        /// Determines the max elevation of the grid, in the output format Cropomatic is expecting.
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        private static string GetZhi(Grid g)
        {
            // A high equal to the grid's null value is written as the text of float.MinValue.
            if (GridNullValues.IsNullValueForThisGrid(g, g.ValueHigh))
            {
                if (g.ValueHigh < 0)
                {
                    return float.MinValue.ToString();
                }
                return float.MinValue.ToString();
            }

            // Highs at or above float.MaxValue are clamped to that value's text.
            if (g.ValueHigh >= float.MaxValue)
            {
                return float.MaxValue.ToString();
            }

            // The high goes through decimal, is rounded to 11 places away from zero, and is
            // formatted with "R" so it can be read back to the same double.
            return Convert.ToDouble(Math.Round(Convert.ToDecimal(g.ValueHigh), 11, MidpointRounding.AwayFromZero)).ToString("R");




        }

        /// <summary>
        /// Determines the minimum elevation of the grid, in the output format Cropomatic is expecting.
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        private static string GetZlo(Grid g)
        {
            // A null low is written as float.MinValue when negative and as float.MaxValue
            // otherwise.
            if (GridNullValues.IsNullValueForThisGrid(g, g.ValueLow))
            {
                if (g.ValueLow < 0)
                {
                    return float.MinValue.ToString();
                }
                return float.MaxValue.ToString();
            }

            if (g.ValueLow >= float.MaxValue)
            {
                return float.MaxValue.ToString();
            }

            // Unlike the high, the low is written unrounded with default formatting.
            return g.ValueLow.ToString();


        }


    }
}
