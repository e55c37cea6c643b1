/*
 * Returns a clone of the newly generated grid as the tracked grid; the args, field hydrology, zone
 * map and collection are not read.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class TrackedGridBuilder
    {
        public static Grid BuildTrackedGrid(HydrologyMaps_Generator_ProcessGrid_Args args, IFieldHydrology fieldHydrology, Grid newlyGeneratedGrid, Grid zoneMapGrid, EvapotranspirationCollection vzdpc)
        {
            return GridCloner.Clone(newlyGeneratedGrid);
        }
    }
}
