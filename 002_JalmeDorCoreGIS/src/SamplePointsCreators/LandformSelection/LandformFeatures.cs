/*
 * Defines ML.NET clustering input and output: a fixed three-value feature vector goes in, and the
 * predicted cluster ID plus the score vector come out.
 */
using Microsoft.ML.Data;
namespace JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection {
    public class LandformFeatures {
        [VectorType(3)]
        public float[] Features { get; set; }
    }
    public class ClusteringPrediction {
        [ColumnName("PredictedLabel")]
        public uint PredictedClusterId { get; set; }
        [ColumnName("Score")]
        public float[]? Distances { get; set; }
    }
}
