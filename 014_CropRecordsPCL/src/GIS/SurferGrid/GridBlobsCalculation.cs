/*
 * Exposes Hoshen–Kopelman blob labelling for one zone of a grid as extension methods. Both methods
 * delegate to a fresh GridHoshenKopelman instance, passing -1 as its final argument. They return
 * the blobs and the coordinates of islands smaller than islandSize. Only the "WithArray" variant
 * also returns the labelled raster.
 */
using System.Collections.Generic;
using CropRecordsPCL.Images;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridBlobsCalculation
{
    public static (List<CRBlob>, List<GridPoint>) CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixels(this Grid grid, int zone, int islandSize)
    {
        // The raster array is discarded, so callers that need the labelled cells must call the
        // WithArray variant.
        var (crBlobs, islandCoordinates, 
            _) = CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(grid, zone, islandSize);
        return (crBlobs, islandCoordinates);
    }

    public static (List<CRBlob> crBlobs, List<GridPoint> islandCoordinates, CR_RasterPixel[,] rasterArray)
        CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
            this Grid grid, int zone, int islandSize)
    {
        GridHoshenKopelman gridHK = new GridHoshenKopelman();
        var (blobs, islandCoordinates, rasterArray)=
            gridHK.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(grid, zone, islandSize, -1);
        return (blobs, islandCoordinates, rasterArray);
    }
}
