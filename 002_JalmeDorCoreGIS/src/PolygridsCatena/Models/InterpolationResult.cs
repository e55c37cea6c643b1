/*
 * Holds a 2-D grid of interpolated values together with its X and Y axis coordinates and its value
 * range. The arrays default to empty rather than null.
 */
using System;

namespace JalmeDor.Core.GIS.PolygridsCatena.Models
{
    public class InterpolationResult
    {
        public double[,] Values { get; set; } = new double[0, 0];
        public double[] GridX { get; set; } = Array.Empty<double>();
        public double[] GridY { get; set; } = Array.Empty<double>();
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
