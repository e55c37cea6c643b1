/*
 * Writes a GDW file directly, putting the caller's lowerRange and upperRange in place of the
 * grid's own value range.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGDWSaver2
    {


        /// <summary>
        /// Saves out the gdw file associated with the grid
        /// </summary>
        public static void SaveGDWWithCustomRanges(this Grid g, string filename, double lowerRange, double upperRange)
        {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(filename))
            {
                // The spacing here is span divided by count, and the Y value is (Ylo − Yhi) /
                // YRows, which is not made absolute. For example, Ylo 0, Yhi 100 and YRows 10 give
                // −10. SaveGDW instead writes absolute (count − 1) spacing.
                writer.WriteLine(g.XResolution);
                writer.WriteLine("0");
                writer.WriteLine("0");
                writer.WriteLine(g.YResolution);
                writer.WriteLine(g.Xlo);
                writer.WriteLine(g.Yhi);
                writer.WriteLine(lowerRange.ToString());
                writer.WriteLine(upperRange.ToString());
                if (g.Units == "UNDEFINED")
                {
                    writer.WriteLine("Feet");
                }
                else
                {
                    writer.WriteLine(g.Units);
                }
                // Precision follows the same priority as SaveGDW: the grid's own value rounded to
                // Int16, then the GDW value, then "1".
                if (double.IsNaN(g.DecimalPrecision))
                {
                    if (double.IsNaN(g.GridGdw.DecimalPrecision))
                    {
                        writer.WriteLine("1");
                    }
                    else
                    {
                        writer.WriteLine(g.GridGdw.DecimalPrecision);
                    }
                }
                else
                {
                    writer.WriteLine(Convert.ToInt16(g.DecimalPrecision).ToString());
                }
                writer.Close();
            }
        }

        

    }

}
