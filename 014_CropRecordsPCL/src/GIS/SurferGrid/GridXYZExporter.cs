using System.Globalization;
using System.IO;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridXYZExporter
    {
        /// <summary>
        /// Writes one "X Y Value" line per non-null cell, in the grid's own coordinates.
        /// </summary>
        public static void ExportXYZ(Grid grid, string filename)
        {
            using var writer = new StreamWriter(filename);
            foreach (GridPoint p in grid.Points)
            {
                if (!grid.IsNullValueForThisGrid(p.Value))
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", p.X, p.Y, p.Value));
            }
        }
    }
}
