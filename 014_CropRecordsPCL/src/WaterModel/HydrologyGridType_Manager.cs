/*
 * Builds lists of grid types for callers. Every call creates new instances, so callers can change
 * the returned lists and objects without affecting later calls. The menu list depends on two
 * flags.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.WaterModel;

public static class HydrologyGridType_Manager
{
    public static List<HydrologyGridType> AllGridTypes()
    {
        // Returns a new empty list each time.
        var ret = new List<HydrologyGridType>();
        return ret;
    }

        public static List<HydrologyGridType> HydrologyGridTypesToAutoGenerate()
        {
            // Three entries, always in this order: volumetric water content, plant available
            // water, then days until wilting point.
            var ret = new List<HydrologyGridType>
            {
                new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm(),
                new HydrologyGridType_Dynamic_PlantAvailableWaterAtFieldCapacityAtTime_mm(),
                new HydrologyGridType_Dynamic_DaysUntilWiltingPointAssumingFullFieldCapacity_Days()
            };
            return ret;
        }

        /// <summary>
        /// ChooseGrid is always first. Weather data adds the volumetric grid, and the
        /// total-available-water-remaining grid is added only when both flags are true. So (true,
        /// false) gives 2 entries, (false, true) gives 1 and (true, true) gives 3.
        /// </summary>
        public static List<HydrologyGridType> GridTypesForMenu(bool fieldHasWeatherData, bool hasQualeVexShowAllMaps)
        {
            var ret = new List<HydrologyGridType>();
            ret.Add(new HydrologyGridType_ChooseGrid());
            if (fieldHasWeatherData)
            {
                ret.Add(new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm());
            }

            if (hasQualeVexShowAllMaps)
            {
                if (fieldHasWeatherData)
                {
                    ret.Add(new HydrologyGridType_Dynamic_TotalAvailableWaterRemaining_mm());
                }
            }

            return ret;
        }

}
