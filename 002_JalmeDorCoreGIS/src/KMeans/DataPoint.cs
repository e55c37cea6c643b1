/*
 * Two floats, column then row, used as one ML.NET k-means input point.
 */
using Microsoft.ML.Data;

namespace JalmeDor.Core.GIS.KMeans
{
    public class DataPoint
    {
        [VectorType(2)]
        public float[] Features { get; set; }
    }
}
