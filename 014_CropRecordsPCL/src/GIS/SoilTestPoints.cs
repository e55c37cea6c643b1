/*
 * Picks random sample pixels for each color zone of a PNG. For each zone config, blobs of the
 * zone's colors are searched at a threshold that starts at the upper bound and drops by 2 until
 * more than one blob appears. Then pointsPerZone pixels are drawn at random, with the blobs taken
 * in turn. Every zone appears in the result in config order; a zone with no blobs has an empty
 * point list.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Images;

namespace CropRecordsPCL.GIS;

public static class SoilTestPoints
{
    public static List<SoilTestPointsResult> GetSoilTestPoints(CR_PNG png, int pointsPerZone, bool printDiagnostics,
        int upperPixelThreshold, int lowerPixelThreshold)
    {
        var soilTestPointsResults = new List<SoilTestPointsResult>();

        foreach (var blobDetectionConfig in SoilTestPoints_Manager.BlobDetectionConfigs())
        {
            var soilTestPointsResult = new SoilTestPointsResult
            {
                ZoneName = blobDetectionConfig.Zone
            };
            soilTestPointsResults.Add(soilTestPointsResult);
            var currentThreshold = upperPixelThreshold;
            // A fresh seed per zone, taken from a GUID hash, so the chosen points differ from run
            // to run.
            var rand = new Random(Guid.NewGuid().GetHashCode());
            var (blobs, rasterPixelsAboveThreshold) =
                GetBlobsAndPixelThreshold(png, printDiagnostics, lowerPixelThreshold, currentThreshold, blobDetectionConfig);

            var blobIndex = 0;
            // Blobs are visited in round-robin order. For example, 5 points over 2 blobs gives 3
            // from blob 0 and 2 from blob 1. If no blob was found, the zone gets no points.
            if (blobs.Count == 0)
            {
                continue;
            }

            for (var pointCount = 1; pointCount <= pointsPerZone; pointCount++)
            {
                if (blobIndex > blobs.Count - 1)
                {
                    blobIndex = 0;
                }

                var blob = blobs[blobIndex];

                // Candidate pixels for the current blob, matched by blob number.
                var rasterPixelsWithThisBlob = rasterPixelsAboveThreshold.Where(t => t.blobNumber == blob.BlobNumber).ToList();
                var randomIndex = rand.Next(0, rasterPixelsWithThisBlob.Count);
                var pointInBlob = rasterPixelsWithThisBlob[randomIndex];
                // Each point is stored as (column, row).
                soilTestPointsResult.points.Add(new Tuple<int, int>(pointInBlob.col, pointInBlob.row));
                blobIndex++;
            }
        }

        return soilTestPointsResults;
    }

    /// <summary>
    /// Rebuilds the raster from the PNG on every pass and stops once more than one blob is found,
    /// or when the threshold falls below the lower bound or reaches zero. With upper 3 and lower 1
    /// it tries 3 and then 1, and returns whatever the last pass found. If the upper bound is below
    /// the lower bound, both lists come back empty.
    /// </summary>
    private static (List<CRBlob> blobs, List<CR_RasterPixel> rasterPixelsAboveThreshold) GetBlobsAndPixelThreshold(CR_PNG png, bool printDiagnostics, int lowerPixelThreshold, int currentThreshold, BlobDetectionConfig blobDetectionConfig)
    {
        var blobs = new List<CRBlob>();
        var rasterPixelsAboveThreshold = new List<CR_RasterPixel>();
        while (currentThreshold >= lowerPixelThreshold && currentThreshold > 0)
        {
            var rasterForBlobDetection =
new CR_RasterForBlobDetection(png, blobDetectionConfig.Colors, printDiagnostics);
            rasterForBlobDetection.CalculateNearestEdgeDistances(currentThreshold);
            var rasterForBlobDetectionAboveThreshold = rasterForBlobDetection.GetRasterAboveThreshold(currentThreshold);

            blobs = rasterForBlobDetectionAboveThreshold.FindBlobsUsingHoshenKopelmanAlgorithm();
            rasterPixelsAboveThreshold = rasterForBlobDetectionAboveThreshold.GetPixelsAboveThreshold(currentThreshold);


            // A single blob does not end the search, but it is still returned if no lower
            // threshold gives more.
            if (blobs.Count > 1)
            {
                break;
            }

            currentThreshold -= 2;
        }

        return (blobs, rasterPixelsAboveThreshold);
    }
}
