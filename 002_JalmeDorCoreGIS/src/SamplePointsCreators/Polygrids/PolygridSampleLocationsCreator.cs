/*
 * Chooses sampling points on a polygrid raster and writes them out as a PNG summary and a
 * shapefile of WGS84 points. CreateSamplingLocations drives the flow. Sample regions found on the
 * raster become candidate locations, each tagged with landform, watershed, zone and distance to
 * the nearest field edge. The distinct landforms among them are narrowed to the set to sample, and
 * candidate selection, landform quotas and zone quotas then pick the final points, which
 * OutputSampleLocations saves. Landform IDs map to F_NAME enum values with an offset of one in
 * both directions, and GetCoordinateConverter builds the converter the caller passes in for
 * output.
 */
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using JalmeDor.Core.GIS.EsriTools;
using JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection;
using JalmeDor.Core.GIS.SamplePointsCreators.Polygrids;
using JalmeDor.Core.GIS.WaterFlow;
using JalmeDor.Core.GIS.WaterFlow.Validation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LandMapRLibrary;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids
{
    public static class PolygridSampleLocationsCreator
    {
        public static void CreateSamplingLocations(bool isAdaptiveSampling, string outputFolder, string originDescription, int targetSampleCount, int maximumLandforms, GeoRaster<PolygridCell> polygridGeoRaster, MapCoordinateConverter coordinateConverter)
        {
            // Every later step works from these regions, so a raster that yields no regions gives
            // no candidates and no available landforms.
            List<SampleRegion> sampleRegions = SampleRegionFinder.GetSampleRegions(polygridGeoRaster, true);
            
            List<SampleLocation> candidates = GetCandidates(polygridGeoRaster, sampleRegions);
            List<int> availableLandformIDs = GetAvailableLandformIds(polygridGeoRaster, sampleRegions);

            List<int> landformsToSample;

            // This value is passed only to SampleSelector.SelectOptimalLocations.
            double candidateScore = 20.0;

            Dictionary<int, int> landformIDCounts;



            // Adaptive sampling drops minor landforms before selection. A landform with no counted
            // cells fails TryGetValue and is dropped as well.
            if (isAdaptiveSampling)
            {
                landformIDCounts = GetLandformIDCellCounts(polygridGeoRaster);
                int totalCellCount = landformIDCounts.Values.Sum();
                // The threshold is 1% of cells that carry a non-zero landform ID. With 5000 such
                // cells, a landform needs at least 50 cells to stay available.
                double minCount = totalCellCount * 0.01;

                availableLandformIDs = availableLandformIDs
                    .Where(id => landformIDCounts.TryGetValue(id, out int count) && count >= minCount)
                    .ToList();
            }

            landformsToSample = GetLandformsToSample(availableLandformIDs, maximumLandforms);

            if (isAdaptiveSampling)
            {
                landformIDCounts = GetLandformIDCellCounts(polygridGeoRaster);
                int totalCellCount = landformIDCounts.Values.Sum();
                // With 5000 labelled cells, a landform with 500 or more cells counts as large and
                // is always sampled.
                double largeThreshold = totalCellCount * 0.10;

                // The large landforms come from all counted cells, not only from
                // availableLandformIDs, so a large landform with no sample region can still be
                // added here.
                List<int> largeLandformIDs = landformIDCounts
                    .Where(kvp => kvp.Value >= largeThreshold)
                    .Select(kvp => kvp.Key)
                    .ToList();

                // Union keeps the selector's order, appends large landforms not already present,
                // and drops duplicates.
                landformsToSample = landformsToSample
                    .Union(largeLandformIDs)
                    .ToList();
            }

            List<SampleLocation> selectedLocations = SampleCandidateSelector.SelectOptimalCandidates(targetSampleCount, candidates, availableLandformIDs, landformsToSample);
            // The result is the per-landform cell count for every non-zero landform, taken from
            // GetLandformIDCellCounts.
            Dictionary<int, int> landformCellCounts = GetLandformCellCounts(polygridGeoRaster, availableLandformIDs, landformsToSample);
            // The spacing is the side of a square holding an equal share of field cells per
            // sample.
            double spacing = GetSpacing(targetSampleCount, polygridGeoRaster);

            List<int> landformSampleCounts = PolygridLandformDistributionCreators.GetEqualLandformSampleCounts(targetSampleCount, availableLandformIDs, landformsToSample);

            // The zone quotas split the target evenly over five zones, regardless of how many
            // candidates each zone holds.
            List<int> zoneSampleCounts = PolygridZoneDistributionCreators.CreateEvenZoneDistribution(targetSampleCount);
            

            List<SampleLocation> sampleLocations = SampleSelector.SelectOptimalLocations(selectedLocations, landformsToSample, landformSampleCounts, targetSampleCount, candidateScore, zoneSampleCounts);



            // Outputs go into a SampleLocations subfolder of outputFolder.
            string sampleLocationOutputFolder = Path.Combine(outputFolder, "SampleLocations");
            OutputSampleLocations(polygridGeoRaster, coordinateConverter, landformsToSample, sampleLocations, sampleLocationOutputFolder, originDescription);


            
        }

        /// <summary>
        /// Returns, for each cell indexed [x, y], the number of 4-neighbour steps to the nearest
        /// boundary cell, using a breadth-first search that starts from all boundary cells at once.
        /// A boundary cell lies on the raster edge, is Empty itself, or has an Empty left, right,
        /// top or bottom neighbour. For example, a cell whose nearest boundary is two steps left
        /// gets 2.
        /// </summary>
        private static int[,] CalculateDistanceFromFieldEdges(GeoRaster<PolygridCell> polygridGeoRaster)
        {
            int width = polygridGeoRaster.Raster.Width;
            int height = polygridGeoRaster.Raster.Height;
            int[,] distanceMatrix = new int[width, height];
            Queue<(int x, int y, int distance)> queue = new Queue<(int x, int y, int distance)>();

            // iterate 2d array of cells, everything as default int.MaxValue
            // and add data border as distance 0 to a queue
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    distanceMatrix[x, y] = int.MaxValue;

                    // Cells are stored row-major, so (x, y) sits at y * width + x.
                    PolygridCell currentCell = polygridGeoRaster.Raster.Cells[y * width + x];

                    bool isBoundary = false;

                    // Edge cells are tested first, so the neighbour lookups below never step
                    // outside the raster.
                    if (x == 0 || x == width - 1 || y == 0 || y == height - 1)
                    { 
                        isBoundary = true;  // raster edges are boundaries
                    }
                    else
                    {
                        PolygridCell leftCell = polygridGeoRaster.Raster.Cells[(y * width) + (x - 1)];
                        PolygridCell rightCell = polygridGeoRaster.Raster.Cells[(y * width) + (x + 1)];
                        PolygridCell topCell = polygridGeoRaster.Raster.Cells[((y - 1) * width) + x];
                        PolygridCell bottomCell = polygridGeoRaster.Raster.Cells[((y + 1) * width) + x];

                        // An Empty cell inside the raster is itself a boundary, so every cell
                        // outside the field also gets distance 0.
                        if (currentCell.Equals(PolygridCell.Empty) ||
                            leftCell.Equals(PolygridCell.Empty) ||
                            rightCell.Equals(PolygridCell.Empty) ||
                            topCell.Equals(PolygridCell.Empty) ||
                            bottomCell.Equals(PolygridCell.Empty))
                        {
                            isBoundary = true; // cell/neighbour is outside field
                        }
                    }

                    if(isBoundary)
                    {
                        distanceMatrix[x, y] = 0;
                        queue.Enqueue((x, y, 0));
                    }
                }
            }

            (int dx, int dy)[] directions = new (int dx, int dy)[]
            {
                (-1, 0), // left
                (1, 0),  // right
                (0, -1), // top
                (0, 1)   // bottom
            };

            // breadth-first search, everything is distance 1, 
            // no weighting is needed here - advancement is a fixed cost regardless of cell difference
            while (queue.Count > 0)
            {
                (int x, int y, int distance) = queue.Dequeue();

                foreach ((int dx, int dy) in directions)
                {
                    int newX = x + dx;
                    int newY = y + dy;

                    if (newX >= 0 && newX < width && newY >= 0 && newY < height)
                    {
                        int newDistance = distance + 1;

                        // Each step costs one and the queue is processed in order of distance, so
                        // the first value written is the shortest. The check stops cells from
                        // being queued again.
                        if (newDistance < distanceMatrix[newX, newY])
                        {
                            distanceMatrix[newX, newY] = newDistance; // shortest distance so far
                            queue.Enqueue((newX, newY, newDistance)); // queue the changed cell for evaluation of neighbours
                        }
                    }
                }
            }

            return distanceMatrix;
        }

        /// <summary>
        /// Collects the distinct landform IDs at the sample region locations, in the order they are
        /// first found. The set gives the membership test and the list keeps that order.
        /// </summary>
        private static List<int> GetAvailableLandformIds(GeoRaster<PolygridCell> polygridGeoRaster, List<SampleRegion> sampleRegions)
        {
            HashSet<int> availableLandformIdSet = new HashSet<int>();
            List<int> availableLandformIdList = new List<int>();

            foreach (SampleRegion sampleRegion in sampleRegions)
            {
                SampleLocation sampleLocation = new SampleLocation();
                sampleLocation.X = sampleRegion.Location.X;
                sampleLocation.Y = sampleRegion.Location.Y;
                PolygridCell cell = polygridGeoRaster.Raster[sampleLocation.X, sampleLocation.Y];
                sampleLocation.LandformID = (int)cell.LandFormID.Value;

                if (!availableLandformIdSet.Contains(sampleLocation.LandformID))
                {
                    availableLandformIdSet.Add(sampleLocation.LandformID);
                    availableLandformIdList.Add(sampleLocation.LandformID);
                }
            }

            

            return availableLandformIdList;
        }

        /// <summary>
        /// Builds one candidate per sample region, copying the cell's attributes at the region
        /// location and the region size, and adding the edge distance from
        /// CalculateDistanceFromFieldEdges.
        /// </summary>
        private static List<SampleLocation> GetCandidates(GeoRaster<PolygridCell> polygridGeoRaster, List<SampleRegion> sampleRegions)
        {
            int[,] distanceMatrix = CalculateDistanceFromFieldEdges(polygridGeoRaster);
            List<SampleLocation> candidates = new List<SampleLocation>();

            foreach (SampleRegion sampleRegion in sampleRegions)
            {
                SampleLocation sampleLocation = new SampleLocation();
                sampleLocation.X = sampleRegion.Location.X;
                sampleLocation.Y = sampleRegion.Location.Y;
                PolygridCell cell = polygridGeoRaster.Raster[sampleLocation.X, sampleLocation.Y];
                sampleLocation.LandformID = (int)cell.LandFormID.Value;
                sampleLocation.WatershedID = (int)cell.WatershedID.Value;
                // Integer division pairs zones into groups: zones 1 and 2 give group 1, zones 3
                // and 4 give group 2, and zone 5 gives group 3.
                sampleLocation.ZoneGroupID = ((int)cell.ZoneID.Value + 1) / 2; 
                sampleLocation.ZoneID = (int)cell.ZoneID.Value;
                sampleLocation.SoilPolygonID = cell.SoilPolygonID;
                sampleLocation.DistanceFromEdge = distanceMatrix[sampleLocation.X, sampleLocation.Y];
                
                sampleLocation.Size = sampleRegion.Size;

                candidates.Add(sampleLocation);
            }

            return candidates;
        }

        private static Dictionary<int, int> GetLandformCellCounts(GeoRaster<PolygridCell> polygridGeoRaster, List<int> sampleableLandFormIDs, List<int> landformsToSampleIDs)
        {
            int totalCellCount = 0;
            
            Dictionary<int, int> landformIDCellCounts = GetLandformIDCellCounts(polygridGeoRaster);
            
            foreach (int landformIDToSample in landformsToSampleIDs)
            {
                if (sampleableLandFormIDs.Contains(landformIDToSample))
                {
                    // The indexer throws KeyNotFoundException if a landform to sample is listed as
                    // sampleable but has no counted cells.
                    totalCellCount += landformIDCellCounts[landformIDToSample];
                }
            }

            return landformIDCellCounts;
        }

        /// <summary>
        /// Counts cells per landform ID over the whole raster. Only IDs that occur get a key.
        /// </summary>
        private static Dictionary<int, int> GetLandformIDCellCounts(GeoRaster<PolygridCell> polygridGeoRaster)
        {
            Dictionary<int, int> landformIDCellCounts = new Dictionary<int, int>(); 

            foreach (PolygridCell polygridCell in polygridGeoRaster.Raster.Cells)
            {
                int landformID = (int)polygridCell.LandFormID.Value;

                // ID 0 is never counted, so the 1% and 10% thresholds use only landform-labelled
                // cells as their total.
                if (landformID == 0)
                {
                    continue;
                }

                int count;

                if (landformIDCellCounts.TryGetValue(landformID, out count))
                {
                    landformIDCellCounts[landformID] = count + 1;
                }
                else
                {
                    landformIDCellCounts[landformID] = 1;
                }
            }

            return landformIDCellCounts;
        }

        private static List<int> GetLandformIDsFromSampleNames(List<string> sampleNames)
        {
            List<int> landformIDs = new List<int>();

            foreach (string sampleName in sampleNames)
            {
                // If a name does not parse, TryParse leaves landformName at default(F_NAME), which
                // is enum value 0, so that name becomes landform ID 1.
                Enum.TryParse(sampleName, out F_NAME landformName);
                // This reverses the offset in GetSampleNamesFromLandformIDs: enum value 2 gives ID
                // 3.
                landformIDs.Add((int)landformName + 1);
            }

            return landformIDs;
        }

        /// <summary>
        /// The selector works on F_NAME names, so IDs are converted to names and back around the
        /// call.
        /// </summary>
        private static List<int> GetLandformsToSample(List<int> availableLandformIDs, int maximumLandforms)
        {
            List<string> availableLandformNames = GetSampleNamesFromLandformIDs(availableLandformIDs);
            LandformSelector selector = new LandformSelector();

            List<string> selectedSampleNames = selector.SelectLandformsForSampling(new List<string>(), availableLandformNames, maximumLandforms);
            return GetLandformIDsFromSampleNames(selectedSampleNames);
        }

        private static List<string> GetSampleNamesFromLandformIDs(List<int> landformIDs)
        {
            List<string> landformNames = new List<string>();

            foreach (int landformID in landformIDs)
            {
                // Landform ID n maps to enum value n - 1, so ID 1 is the first F_NAME member.
                F_NAME landformName = (F_NAME)(landformID - 1);
                landformNames.Add(landformName.ToString());
            }

            return landformNames;
        }

        /// <summary>
        /// Counts the non-Empty cells and returns the square root of the cells per sample.
        /// </summary>
        private static double GetSpacing(int targetSampleCount, GeoRaster<PolygridCell> polygridGeoRaster)
        {
            int totalCells = 0;
            
            foreach(PolygridCell cell in polygridGeoRaster.Raster)
            {
                if (cell != PolygridCell.Empty)
                {
                    totalCells++;
                }
            }

            // This is integer division before the conversion to double: 1000 cells and 30 samples
            // give 33, and the spacing is about 5.74. A targetSampleCount of 0 throws
            // DivideByZeroException.
            double cellsPerSample = totalCells / targetSampleCount;
            double spacing = Math.Sqrt(cellsPerSample);

            return spacing;
        }

        /// <summary>
        /// Writes a PNG of the flood-filled regions with the chosen cells marked, then a point
        /// shapefile of the samples converted from cell positions to WGS84.
        /// </summary>
        private static void OutputSampleLocations(GeoRaster<PolygridCell> polygridGeoRaster, MapCoordinateConverter coordinateConverter, List<int> landformsToSampleIDs, List<SampleLocation> sampleLocations, string outputFolder, string originDescription)
        {
            // All five zones are passed to the visualizer, so the map is not limited to zones that
            // received samples.
            List<int> allZones = Enumerable.Range(1, 5).ToList();
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(outputFolder);

            var transitionAnalyzer = new RegionTransitionAnalyzer();
            (GeoRaster<int> floodFill, Dictionary<int, Region<PolygridCell>> floodFillRegions) = transitionAnalyzer.FloodFillRegions(polygridGeoRaster);

            PolygridsBundleDebugValidationVisualizer.SaveRegionMapWithSelectdCellsAsPng(allZones, landformsToSampleIDs, floodFill, floodFillRegions, sampleLocations, Path.Combine(outputFolder, "SamplesSummary.png"));
            List<SRVectorD2> sampleLatLonVectors = new List<SRVectorD2>();

            foreach (SampleLocation sampleLocation in sampleLocations)
            {
                // The sample's cell column and row go into the vector, with 0 as the third
                // component.
                SRVectorD3 utmLocation = new SRVectorD3(sampleLocation.X, sampleLocation.Y, 0);
                SRVectorD3 latLonLocation = coordinateConverter.ConvertCellLocationToWGS84(utmLocation);
                // Only X and Y of the converted vector go into the shapefile.
                SRVectorD2 sampleLatLonVector = new SRVectorD2(latLonLocation.X, latLonLocation.Y);

                sampleLatLonVectors.Add(sampleLatLonVector);
            }

            string filePath = Path.Combine(outputFolder, $"Polygrid_{originDescription}_Samples.shp");
            SamplePointsShapeCreator.CreateAndSaveShapefile(sampleLatLonVectors, filePath);
            
        }


        /// <summary>
        /// Converts the raster's four corners from UTM to latitude/longitude in the given zone and
        /// hemisphere. The west/east and south/north bounds are passed as the UTM coordinates. The
        /// converter pairs those corners with the raster's width and height in cells.
        /// </summary>
        public static MapCoordinateConverter GetCoordinateConverter(GeoRaster<PolygridCell> polygridGeoRaster, int utmZoneNumber, bool isNorthernHemisphere)
        {
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();
            CRLatLon southWestLatLng = utmConverter.convertUtmToLatLng(polygridGeoRaster.LongitudeWest, polygridGeoRaster.LatitudeSouth, utmZoneNumber, isNorthernHemisphere);
            CRLatLon southEastLatLng = utmConverter.convertUtmToLatLng(polygridGeoRaster.LongitudeEast, polygridGeoRaster.LatitudeSouth, utmZoneNumber, isNorthernHemisphere);
            CRLatLon northWestLatLng = utmConverter.convertUtmToLatLng(polygridGeoRaster.LongitudeWest, polygridGeoRaster.LatitudeNorth, utmZoneNumber, isNorthernHemisphere);
            CRLatLon northEastLatLng = utmConverter.convertUtmToLatLng(polygridGeoRaster.LongitudeEast, polygridGeoRaster.LatitudeNorth, utmZoneNumber, isNorthernHemisphere);


            return new MapCoordinateConverter(southWestLatLng, 
                                                southEastLatLng,
                                                northWestLatLng, 
                                                northEastLatLng,
                                                polygridGeoRaster.Raster.Width, 
                                                polygridGeoRaster.Raster.Height,
                                                true);
        }

    }
}
