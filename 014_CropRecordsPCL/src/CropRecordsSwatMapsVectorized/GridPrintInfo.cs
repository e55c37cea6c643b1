using System;
using System.Linq;
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// Writes a grid's size, extent and value range to the console, to follow a grid through a chain of steps.
    /// </summary>
    public static class GridPrintInfo
    {
        public static void PrintInfoAboutGrid(Grid g)
        {
            Console.WriteLine($"Grid {g.FileName}: {g.XCols} x {g.YRows}, X {g.Xlo} to {g.Xhi}, Y {g.Ylo} to {g.Yhi}, values {g.ValueLow} to {g.ValueHigh}, {g.Points?.Count() ?? 0} points");
        }
    }
}
