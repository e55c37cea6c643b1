using System;
using System.Linq;
using Microsoft.ML;
using Microsoft.ML.Data;

namespace CropRecordsPCL.GIS.SurferGrid.ThematicRanges.BucketLimitsCalculators
{
    public class BucketLimitsCalculatorKMeans : IBucketLimitsCalculator
    {
        /// <summary>
        /// Clusters the values into at most 10 groups with a fixed seed, so runs repeat. Each group's min
        /// and max become one band.
        /// </summary>
        public void CalculateLimits(GridThematicRange gridThematicRange, GridDataSorted gridDataSorted)
        {
            MLContext mlContext = new MLContext(seed: 0);
            // Label keeps the full double value for the limits. Only the float copy is clustered.
            var points = gridDataSorted.Data.Select(x => new DataPoint { Label = x, Features = (float)x }).ToList();
            var trainingData = mlContext.Data.LoadFromEnumerable(points);

            // Define the pipeline
            var pipeline = mlContext.Transforms.Concatenate("Features", "Features")
                .Append(mlContext.Clustering.Trainers.KMeans(new Microsoft.ML.Trainers.KMeansTrainer.Options { NumberOfClusters = Math.Min(10, gridThematicRange.Ranges.Count), MaximumNumberOfIterations = 10, OptimizationTolerance = 1e-4f, InitializationAlgorithm = Microsoft.ML.Trainers.KMeansTrainer.InitializationAlgorithm.KMeansPlusPlus })); // Specify the algorithm and initialization method

            // Fit the model to the data
            var model = pipeline.Fit(trainingData);

            // Use the model to transform (predict) new data
            var predictions = model.Transform(trainingData);

            var disPoints = mlContext.Data.CreateEnumerable<Prediction>(predictions, reuseRowObject: false).ToList();
            // Groups are sorted by their lowest value, so bands ascend by value.
            // No more clusters are asked for than there are bands. Gaps between clusters match no
            // band.
            var predictionValues = disPoints.GroupBy(x => x.PredictedLabel).OrderBy(g => g.Min(x => x.Label)).ToArray();
            int count = 0;
            foreach (var predictionGroup in predictionValues)
            {
                gridThematicRange.Ranges[count].RangeStats.MinimumValue = predictionGroup.ToArray().Min(x => x.Label);
                gridThematicRange.Ranges[count].RangeStats.MaximumValue = predictionGroup.ToArray().Max(x => x.Label);
                count++;
            }
        }

        public void CalculateLimits(GridThematicRange gridThematicRange, GridColorRange gridColorRange)
        {
            throw new NotImplementedException("Cannot calculate KMeans bucket limits with just a min and max");
        }
    }

    internal class DataPoint
    {
        public double Label { get; set; }

        [ColumnName("Features")]
        public float Features { get; set; }
    }

    internal class Prediction
    {
        public double Label { get; set; }
        public uint PredictedLabel { get; set; }
    }
}
