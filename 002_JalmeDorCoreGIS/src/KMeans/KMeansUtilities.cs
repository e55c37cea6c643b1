/*
 * Fits ML.NET k-means with k-means++ initialization to the given 2-D points, then scores those
 * same points. It returns each point's cluster label in input order together with the centroids.
 * Prediction receives the PredictedLabel column by name. In ML.NET that label is a key value
 * starting at 1, so cluster index equals label minus 1.
 */
using Microsoft.ML;
using Microsoft.ML.Data;
using Microsoft.ML.Trainers;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.KMeans
{
    public static class KMeansUtilities
    {
        public static (List<Prediction> Preditions, VBuffer<float>[] Clusters) GetClusters(int clusterCount, MLContext mlContext, List<DataPoint> dataPoints)
        {
            IDataView dataView = mlContext.Data.LoadFromEnumerable(dataPoints);

            var options = new KMeansTrainer.Options
            {
                NumberOfClusters = clusterCount,
                InitializationAlgorithm = KMeansTrainer.InitializationAlgorithm.KMeansPlusPlus,
                OptimizationTolerance = 1E-3f,
            };

            var pipeline = mlContext.Clustering.Trainers.KMeans(options);
            var model = pipeline.Fit(dataView);

            var predictions = model.Transform(dataView);
            List<Prediction> enumeratedPredictions
                = mlContext.Data.CreateEnumerable<Prediction>(predictions, reuseRowObject: false).ToList();

            VBuffer<float>[]? centroids = null;
            // Fills one centroid vector per cluster, in the same order as the labels.
            model.Model.GetClusterCentroids(ref centroids, out int k);

            return (enumeratedPredictions, centroids);
        }
    }

    public class Prediction
    {
        public uint PredictedLabel { get; set; }
    }
}
