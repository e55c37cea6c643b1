/*
 * Turns a zone map into a hydrology grid: for each zone, soil composition gives a soil-water value
 * (the mid), and mins and maxes between neighbouring mids form each zone's range.
 * CloneAndConvertToHydrologyGrid clones the grid, computes KMeans zone bounds, decides whether
 * zones come in matching pairs, builds the ranges with DetermineHydrologyBounds and then rescales
 * each cell from its place in its KMeans zone range to the same place in that zone's hydrology
 * range. The GridHydrologyStats lists run in zone order, with index 0 holding zone 1. Grid types
 * that need a zone or a daily water use rate must come through the overloads that take them.
 */
using CropRecordsPCL.WaterModel;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Parallel per-zone lists: entry k holds the range for zone k+1.
    /// </summary>
    public class GridHydrologyStats
    {
        public List<double> HydrologyValueMax { get; set; } = new List<double>();
        public List<double> HydrologyValueMid { get; set; } = new List<double>();
        public List<double> HydrologyValueMin { get; set; } = new List<double>();
    }
    public static class GridHydrology_Manager
    {
        /// <summary>
        /// The zone whose last modelled day sets the legend of a total water grid: the middle zone.
        /// </summary>
        public const int ZoneToEvaluate = 5;

        /// <summary>
        /// Rejects the percentage-available-water type, which needs a zone, and forwards the rest
        /// with int.MinValue and double.MinValue for zone, water and daily use.
        /// </summary>
        public static GridHydrologyStats DetermineHydrologyBounds(this Grid g, HydrologyZoneSoilCompositionsAtDepth zoneDataPoints, HydrologyGridType hydrologyGridType, bool processAs5Pairs)
        {
            if (hydrologyGridType is HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage)
            {
                throw new Exception("DetermineHydrologyBounds using PercentageAvailableWaterAtDayPercentage cannot be worked on without a defined zone.");
            }

            return DetermineHydrologyBounds(g, zoneDataPoints, hydrologyGridType, processAs5Pairs, int.MinValue, double.MinValue, double.MinValue);
        }
        public static GridHydrologyStats DetermineHydrologyBounds(this Grid g, HydrologyZoneSoilCompositionsAtDepth zoneDataPoints, HydrologyGridType hydrologyGridType, bool processAs5Pairs, int PercentAvailableWaterZone, double PercentAvailableWaterLKG, double PercentWaterUsedPerDay)
        {
            GridHydrologyStats returnStat = new GridHydrologyStats();
            returnStat.HydrologyValueMid = new List<double>();

            if (hydrologyGridType is HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage)
            {
                // For this type the zone must lie in 1..10 and the available water must be a real
                // number, not NaN or double.MinValue.
                if (PercentAvailableWaterZone <= 0 || PercentAvailableWaterZone > 10)
                {
                    throw new Exception("Trying to determine Hydrology bounds for PercentageAvailableWaterAtDayPercentage BUT an invalid zone has been passed.");
                }

                if (PercentAvailableWaterLKG == double.MinValue || double.IsNaN(PercentAvailableWaterLKG))
                {
                    throw new Exception("Trying to determine Hydrology bounds for PercentageAvailableWaterAtDayPercentage BUT an invalid AvailableWater value has been passed.");
                }
            }
            #region Create MidValues from Grid in KMeansStats to Create Boundaries Later
            GridKMeansStats gridStats = g.KMeansStats;

            int myIndex;
            // One mid per zone: KMeansMax.Count - 1 iterations, reading zoneDataPoints from index
            // 1. The five-pair branch below reads mids 0 to 9, so it needs KMeansMax.Count of at
            // least 11.
            for (myIndex = 0; myIndex < gridStats.KMeansMax.Count - 1; myIndex++)
            {
                HydrologyZoneSoilComposition currentZoneDataPoint = zoneDataPoints[myIndex + 1]; //0 is always to be unused so add 1 for readability

                SoilWaterCharacteristics myCharacteristics = HydrologyWaterModel.CalcSoilWaterCharacteristics(currentZoneDataPoint.Sand__percentage, currentZoneDataPoint.Clay__percentage, currentZoneDataPoint.OrganicMatter__percentage, currentZoneDataPoint.Gravels__percentage, currentZoneDataPoint.DensityFactor__unitless, currentZoneDataPoint.Salinity__DsPerM);

                // Reads the characteristics into locals only; the result is not affected.
                if (myIndex == PercentAvailableWaterZone)
                {//Leave this here so debugging can occur to find good values if needed.
                    string texture = myCharacteristics.Texture;
                    double wiltingPoint = myCharacteristics.WiltingPoint;
                    double fieldCapacity = myCharacteristics.FieldCapacity;
                    double saturation = myCharacteristics.Saturation;
                    double availableWater = myCharacteristics.AvailableWater;
                    double satHydCondFromPaper = myCharacteristics.SaturatedHydraulicConductivityFromPaper;
                    double satHydCondFromProgram = myCharacteristics.SaturatedHydraulicConductivityFromProgram;
                    double matrixBulkDensity = myCharacteristics.MatricBulkDensity;
                }

                // The grid type turns the soil characteristics into this zone's mid, given the
                // water and daily use arguments.
                returnStat.HydrologyValueMid.Add(hydrologyGridType.GetHydrologyValueMid(myCharacteristics, PercentAvailableWaterLKG, PercentWaterUsedPerDay));
            
                // Set on every pass to the same grid type's units.
                g.Units = hydrologyGridType.GridUnits;
            }
            #endregion

            #region Create the Mins and Maxes from The Mids
            // Pairs mode treats mids (0,1), (2,3) and so on as zones sharing one soil. Each pair's
            // min sits halfway between its own mid and the first mid of the previous pair, and its
            // max halfway to the first mid of the next pair; the first pair's mins and the last
            // pair's maxes are their own mids. Example: mids 10, 10, 20, 20 give zones 1 and 2 a
            // max of 15 and zones 3 and 4 a min of 15.
            if (processAs5Pairs)
            {
                returnStat.HydrologyValueMin = new List<double>(10) {returnStat.HydrologyValueMid[0],
                                                      returnStat.HydrologyValueMid[1],
                                                      returnStat.HydrologyValueMid[2] - (returnStat.HydrologyValueMid[2] - returnStat.HydrologyValueMid[0])/2,
                                                      returnStat.HydrologyValueMid[3] - (returnStat.HydrologyValueMid[3] - returnStat.HydrologyValueMid[0])/2,
                                                      returnStat.HydrologyValueMid[4] - (returnStat.HydrologyValueMid[4] - returnStat.HydrologyValueMid[2])/2,
                                                      returnStat.HydrologyValueMid[5] - (returnStat.HydrologyValueMid[5] - returnStat.HydrologyValueMid[2])/2,
                                                      returnStat.HydrologyValueMid[6] - (returnStat.HydrologyValueMid[6] - returnStat.HydrologyValueMid[4])/2,
                                                      returnStat.HydrologyValueMid[7] - (returnStat.HydrologyValueMid[7] - returnStat.HydrologyValueMid[4])/2,
                                                      returnStat.HydrologyValueMid[8] - (returnStat.HydrologyValueMid[8] - returnStat.HydrologyValueMid[6])/2,
                                                      returnStat.HydrologyValueMid[9] - (returnStat.HydrologyValueMid[9] - returnStat.HydrologyValueMid[6])/2};

                returnStat.HydrologyValueMax = new List<double>(10) {  returnStat.HydrologyValueMid[0] + (returnStat.HydrologyValueMid[2] - returnStat.HydrologyValueMid[0])/2,
                                                      returnStat.HydrologyValueMid[1] + (returnStat.HydrologyValueMid[2] - returnStat.HydrologyValueMid[1])/2,
                                                      returnStat.HydrologyValueMid[2] + (returnStat.HydrologyValueMid[4] - returnStat.HydrologyValueMid[2])/2,
                                                      returnStat.HydrologyValueMid[3] + (returnStat.HydrologyValueMid[4] - returnStat.HydrologyValueMid[3])/2,
                                                      returnStat.HydrologyValueMid[4] + (returnStat.HydrologyValueMid[6] - returnStat.HydrologyValueMid[4])/2,
                                                      returnStat.HydrologyValueMid[5] + (returnStat.HydrologyValueMid[6] - returnStat.HydrologyValueMid[5])/2,
                                                      returnStat.HydrologyValueMid[6] + (returnStat.HydrologyValueMid[8] - returnStat.HydrologyValueMid[6])/2,
                                                      returnStat.HydrologyValueMid[7] + (returnStat.HydrologyValueMid[8] - returnStat.HydrologyValueMid[7])/2,
                                                      returnStat.HydrologyValueMid[8],
                                                      returnStat.HydrologyValueMid[9] };
            }
            else
            {
                // Otherwise each boundary is the halfway point between neighbouring mids, and the
                // ends are the first and last mids. Example: mids 10, 20, 40 give mins 10, 15, 30
                // and maxes 15, 30, 40. Both lists end with as many entries as mids, and at least
                // one mid is needed.
                returnStat.HydrologyValueMin = new List<double>(1) { returnStat.HydrologyValueMid[0] };
                for (int i = 1; i < gridStats.KMeansMax.Count - 1; i++)
                {
                    returnStat.HydrologyValueMin.Add(returnStat.HydrologyValueMid[i] - (returnStat.HydrologyValueMid[i] - returnStat.HydrologyValueMid[i - 1]) / 2);
                }
                //kMeansMax
                returnStat.HydrologyValueMax = new List<double>();
                for (int i = 0; i < gridStats.KMeansMax.Count - 2; i++)
                {
                    returnStat.HydrologyValueMax.Add(returnStat.HydrologyValueMid[i] + (returnStat.HydrologyValueMid[i + 1] - returnStat.HydrologyValueMid[i]) / 2);
                }
                returnStat.HydrologyValueMax.Add(returnStat.HydrologyValueMid[gridStats.KMeansMax.Count - 2]);
            }
            #endregion

            return returnStat;
        }

        public static (Grid, GridHydrologyStats) CloneAndConvertToHydrologyGrid(this Grid zoneMapGrid, HydrologyZoneSoilCompositionsAtDepth zoneDataPoints, HydrologyGridType hydrologyGridType, int PercentAvailableWaterZone, double PercentAvailableWaterLKG, double PercentWaterUsedPerDay)
        {
            // The copy receives the KMeans zone bounds and the rewritten values; the rest of the
            // method works only on it.
            Grid newGrid = GridCloner.Clone(zoneMapGrid);
            
            //We need the min and max values to set the validity. We are using KMC so if have the categories, we won't know if a category got no classification.
            GridZoneBoundsUpdater.DetermineZoneBounds(newGrid);

            #region PairsCheck
            // Zones count as five pairs when zones 1 and 2, 3 and 4, and so on up to 9 and 10 have
            // equal sand and clay percentages; other soil properties are not compared. Indices 1
            // to 10 of zoneDataPoints must exist.
            bool processAs5Pairs = false;
            if (zoneDataPoints[1].Sand__percentage == zoneDataPoints[2].Sand__percentage
                && zoneDataPoints[1].Clay__percentage == zoneDataPoints[2].Clay__percentage
                && zoneDataPoints[3].Sand__percentage == zoneDataPoints[4].Sand__percentage
                && zoneDataPoints[3].Clay__percentage == zoneDataPoints[4].Clay__percentage
                && zoneDataPoints[5].Sand__percentage == zoneDataPoints[6].Sand__percentage
                && zoneDataPoints[5].Clay__percentage == zoneDataPoints[6].Clay__percentage
                && zoneDataPoints[7].Sand__percentage == zoneDataPoints[8].Sand__percentage
                && zoneDataPoints[7].Clay__percentage == zoneDataPoints[8].Clay__percentage
                && zoneDataPoints[9].Sand__percentage == zoneDataPoints[10].Sand__percentage
                && zoneDataPoints[9].Clay__percentage == zoneDataPoints[10].Clay__percentage)
            {
                processAs5Pairs = true;
            }
            #endregion
            GridHydrologyStats GridHydrology = DetermineHydrologyBounds(newGrid, zoneDataPoints, hydrologyGridType, processAs5Pairs, PercentAvailableWaterZone, PercentAvailableWaterLKG, PercentWaterUsedPerDay);

            GridKMeansStats kmeansStats = newGrid.KMeansStats;
            //Now new points are completely new objects with the wrong type so we need to iterate through the kmeans and use the same functions as GridKMeansPointConverter but instead of in bounds and out of bounds use this new curve.
            foreach (var myPoint in newGrid.Points)
            {
                // Each non-null cell is moved linearly: its signed fraction of the way from its
                // KMeans zone mid to that zone's min or max is applied to the same zone's
                // hydrology mid and min or max. Example: KMeans min 10, mid 20, max 30 and
                // hydrology min 80, mid 100, max 140; value 25 is 0.5 of the way toward the max
                // and becomes 120, and value 15 is 0.5 toward the min and becomes 90.
                if (myPoint.Value != newGrid.NullValueFloat)
                {
                    int swatzone = GridSwatZoneFinder.WhatZoneIsThisPointInByUsingKNNBounds(newGrid, myPoint.Value);
                    // The finder's zone is treated as 1-based; decrementing gives the list index,
                    // so zone 1 reads entry 0 of both the KMeans and hydrology lists.
                    swatzone--;

                    // Holds the zone's KMeans mid value, in the source grid's units.
                    double distanceFromMiddleOfBin = kmeansStats.KMeansMid[swatzone]; //this is in terms of whatever units the source value is in ie: decibels.

                    double isBiggerThanThisBinsMid = 1;

                    // A value equal to the mid counts as below it; its fraction is 0 either way.
                    if (myPoint.Value <= distanceFromMiddleOfBin)
                    {
                        isBiggerThanThisBinsMid = -1;
                    }
                    double distanceFromMidInUnits = Math.Abs(myPoint.Value - distanceFromMiddleOfBin);
                    double localZoneBounds = 0;
                    if (isBiggerThanThisBinsMid == 1)
                    {
                        localZoneBounds = kmeansStats.KMeansMax[swatzone] - kmeansStats.KMeansMid[swatzone];
                    }
                    else
                    {
                        localZoneBounds = kmeansStats.KMeansMid[swatzone] - kmeansStats.KMeansMin[swatzone];
                    }
                    // The cell's signed fraction of the way from its zone mid to its zone edge. If
                    // that edge equals the mid, the fraction is taken as zero.
                    double percentAwayFromMid = localZoneBounds == 0 ? 0 : distanceFromMidInUnits / localZoneBounds * isBiggerThanThisBinsMid;
                    double cumulOfBoundsKnownLocalZoneBounds = 0;
                    //This works because the bounds values for the curve are consistent with the kmeans bounds. The Min and Max are the first and last. This
                    //means the curve has the same count of entries as KMCBounds and the same order.
                    if (isBiggerThanThisBinsMid == 1)
                    {
                        cumulOfBoundsKnownLocalZoneBounds = GridHydrology.HydrologyValueMax[swatzone] - GridHydrology.HydrologyValueMid[swatzone];
                    }
                    else
                    {
                        cumulOfBoundsKnownLocalZoneBounds = GridHydrology.HydrologyValueMid[swatzone] - GridHydrology.HydrologyValueMin[swatzone];
                    }
                    // Scales the hydrology half-range on the same side by the signed fraction, so
                    // a cell at its KMeans zone edge lands on the hydrology min or max.
                    double distanceFromMidInDynamicLogarithmnicScale = cumulOfBoundsKnownLocalZoneBounds * percentAwayFromMid;

                    double actualDistanceFromZero = GridHydrology.HydrologyValueMid[swatzone] + distanceFromMidInDynamicLogarithmnicScale;

                    myPoint.Value = actualDistanceFromZero;
                }
            }
            // Labels the result in the grid type's units.
            newGrid.Units = hydrologyGridType.GridUnits;
            return (newGrid, GridHydrology);
        }
        public static (Grid, GridHydrologyStats) ConvertToHydrologyGrid(this Grid zoneMapGrid, HydrologyZoneSoilCompositionsAtDepth zoneDataPoints, HydrologyGridType hydrologyGridType)
        {
            // Only types needing neither a zone nor a daily water use rate are converted here,
            // with int.MinValue and double.MinValue for those arguments; the three listed types
            // throw and must go through CloneAndConvertToHydrologyGrid with real values.
            if (!(hydrologyGridType is HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage) && !(hydrologyGridType is HydrologyGridType_Dynamic_DaysUntilWiltingPointAssumingFullFieldCapacity_Days) && !(hydrologyGridType is HydrologyGridType_Dynamic_DaysUntilWiltingPoint_300mm_Days))
            {
                int candidateZone = int.MinValue;
                double candidateAvailableWater = double.MinValue;
                double candidatePercentWaterRAW = double.MinValue;
                return CloneAndConvertToHydrologyGrid(zoneMapGrid, zoneDataPoints, hydrologyGridType, candidateZone, candidateAvailableWater, candidatePercentWaterRAW);
            }
            else
            {
                if (hydrologyGridType is HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage)
                {
                    throw new Exception("Cannot work on a PercentageAvailableWaterAtDayinPercentage grid without a Zone.");
                }
                
                if(hydrologyGridType is HydrologyGridType_Dynamic_DaysUntilWiltingPointAssumingFullFieldCapacity_Days)
                {
                    throw new Exception("Cannot work on a PercentageAvailableWaterAtDayinPercentage grid without a PercentWaterUsedPerDay.");
                }
                if (hydrologyGridType is HydrologyGridType_Dynamic_DaysUntilWiltingPoint_300mm_Days)
                {
                    throw new Exception("Cannot work on a PercentageAvailableWaterAtDayinPercentage grid without a PercentWaterUsedPerDay.");
                }
                else
                {
                    throw new Exception("Cannot work on a " + hydrologyGridType + " grid without a Zone and/or PercentWaterUsedPerDay.");
                }
            }
        }
    }
}
