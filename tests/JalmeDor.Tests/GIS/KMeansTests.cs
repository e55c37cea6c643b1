/*
 * Checks that ML.NET k-means, run through GetClusters with a fixed seed, separates two 5 by 5
 * blobs of points. Points are added alternately west and east, so every even index must share the
 * first point's label and every odd index the second's.
 */
using JalmeDor.Core.GIS.KMeans;
using Microsoft.ML;

namespace JalmeDor.Tests.GIS;

public class KMeansTests
{
    [Fact]
    public void CellsOfTwoSeparateBlobsFallIntoTwoClusters()
    {
        var points = new List<DataPoint>();
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                points.Add(new DataPoint { Features = [i, j] });
                points.Add(new DataPoint { Features = [40 + i, 30 + j] });
            }
        }

        var (predictions, centroids) = KMeansUtilities.GetClusters(2, new MLContext(seed: 1), points);

        Assert.Equal(points.Count, predictions.Count);
        Assert.Equal(2, centroids.Length);
        uint west = predictions[0].PredictedLabel;
        uint east = predictions[1].PredictedLabel;
        Assert.NotEqual(west, east);
        Assert.All(Enumerable.Range(0, points.Count), i => Assert.Equal(i % 2 == 0 ? west : east, predictions[i].PredictedLabel));
    }
}
