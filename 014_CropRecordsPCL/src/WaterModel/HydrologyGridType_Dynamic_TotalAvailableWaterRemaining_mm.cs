/*
 * Maps a hydrology depth to the matching total-available-water figure in mm, taken from the
 * evapotranspiration results. The total-profile depth is the sum of the four layer figures. The
 * Helper import supplies ZeroIfNaN, which this sum uses.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.WaterModel;

public class HydrologyGridType_Dynamic_TotalAvailableWaterRemaining_mm : HydrologyGridType_Dynamic
{
    public HydrologyGridType_Dynamic_TotalAvailableWaterRemaining_mm()
    {
            Title = "Total Available Water Remaining (mm)";
            GridUnits = "mm";
            StandardGrid = true;
            // Flagged as configured for evapotranspiration; the override below is where that data
            // is read.
            EvapoTranspirationConfigured = true;
            FileName = "Total_Available_Water_Remaining-mm";
            TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
    }

    /// <summary>
    /// Both inputs come from the args object: the depth chooses which field is read, and the
    /// evapotranspiration record supplies the values.
    /// </summary>
    public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
    {
        QualeVex.HydrologyGrids.HydrologyGridDepths.IHydrologyGridDepth hydrologyGridDepth = args.HydrologyGridDepth;
        var evapotranspiration = args.Evapotranspiration;
        // Matches on the runtime type of the depth. Each layer type returns its own field
        // unchanged. The total-profile arm passes every field through ZeroIfNaN before adding
        // them, so with values 20, 30, 35 and 10 it returns 95. Any other depth, including null,
        // falls to the discard arm and returns 0.
        return hydrologyGridDepth switch
        {
            QualeVex.HydrologyGrids.HydrologyGridDepths.EvaporableZoneHydrologyGridDepth => evapotranspiration
                .TAW_evaporable_zone__mm,
            QualeVex.HydrologyGrids.HydrologyGridDepths.RootZoneHydrologyGridDepth => evapotranspiration
                .TAW_rootzone__mm,
            QualeVex.HydrologyGrids.HydrologyGridDepths.PotentialRootZoneHydrologyGridDepth => evapotranspiration
                .TAW_potential_rootzone__mm,
            QualeVex.HydrologyGrids.HydrologyGridDepths.SubsoilHydrologyGridDepth => evapotranspiration
                .TAW_subsoil__mm,
            QualeVex.HydrologyGrids.HydrologyGridDepths.TotalProfileHydrologyGridDepth => 
                evapotranspiration.TAW_evaporable_zone__mm.ZeroIfNaN() + 
                evapotranspiration.TAW_rootzone__mm.ZeroIfNaN() + 
                evapotranspiration.TAW_potential_rootzone__mm.ZeroIfNaN() + 
                evapotranspiration.TAW_subsoil__mm.ZeroIfNaN(),
            _ => 0
        };
    }
}
