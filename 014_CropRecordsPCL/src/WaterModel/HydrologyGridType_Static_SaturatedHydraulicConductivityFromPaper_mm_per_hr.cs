/*
 * Describes an infiltration grid in mm/hr built from the saturated hydraulic conductivity that
 * comes "from paper". The value passes through unchanged and layers are averaged. It differs from
 * the program-derived grid only in title, file name and the soil property it reads.
 */
namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Static_SaturatedHydraulicConductivityFromPaper_mm_per_hr : HydrologyGridType_Static
    {
        public HydrologyGridType_Static_SaturatedHydraulicConductivityFromPaper_mm_per_hr()
        {
            Title = "Infiltration From Paper (mm/hr)";
            GridUnits = "mm/hr";
            StandardGrid = true;
            EvapoTranspirationConfigured = false;
            FileName = "InfiltrationPaper-mm_hr";
            TotalGridOperation = TotalGridOperation.Average;
            UsesPercentAvailableWaterDate = false;

            LegendSettings.ColorMap = GIS.GridColorMapTypes.Desert;
        }

        public override double GetHydrologyValueMid(SoilWaterCharacteristics soilWaterCharacteristics, double percentAvailableWaterLKG, double percentWaterUsedPerDay)
        {
            return (soilWaterCharacteristics.SaturatedHydraulicConductivityFromPaper);
        }

        public override string GetCalculatedValue(SoilWaterCharacteristics soilWaterCharacteristics)
        {
            // Two decimals, so a conductivity of 12.346 shows as "12.35 mm/hr".
            return "" + string.Format("{0:0.00} mm/hr", soilWaterCharacteristics.SaturatedHydraulicConductivityFromPaper);
        }
    }
}
