using System;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class InterpolationResult
    {
        public double[,] Grid { get; set; }
        /// <summary>
        /// A function taking x and y and returning a value.
        /// </summary>
        public Func<double, double, double> Interpolation { get; set; }  // Keep Landform-based interpolation
        /// <summary>
        /// The grid is indexed [row, column], so dimension 1 is X and dimension 0 is Y.
        /// </summary>
        public int GridSizeX => Grid.GetLength(1);
        public int GridSizeY => Grid.GetLength(0);
    }

    /// <summary>
    /// Values is indexed [row, column], with GridY[row] and GridX[col] as the node coordinates.
    /// GridX can run past MaxX.
    /// </summary>
    public class AdvancedInterpolationResult
    {
        public double[,] Values { get; set; }
        public int GridSizeX { get; set; }
        public int GridSizeY { get; set; }
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
        public double[] GridX { get; set; }  // X coords for each grid column
        public double[] GridY { get; set; }  // Y coords for each grid row
    }

    /// <summary>
    /// Has the same layout as AdvancedInterpolationResult. Cell values are the interpolation minus
    /// MeanSampleValue.
    /// </summary>
    public class DeviationResult
    {
        public double[,] DeviationValues { get; set; }
        public int GridSizeX { get; set; }
        public int GridSizeY { get; set; }
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
        public double MeanSampleValue { get; set; }
        public double[] GridX { get; set; }  // X coords for each grid column
        public double[] GridY { get; set; }  // Y coords for each grid row

    }
}
