/*
 * Produces the field-capacity grid as a percentage for each depth zone of the multi-layer water
 * model. GetWaterModelValuesFromEvapotranspiration reads a zone's field-capacity fraction from the
 * evapotranspiration record and scales it by 100. GetLegendBoundsFromEvapotranspiration takes its
 * range from the soil list. Unlike the millimetre grid, the constructor leaves the colour-map mode
 * unset.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_FieldCapacity__percent : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_FieldCapacity__percent()
        {
            Title = "Field Capacity (%)";
            GridUnits = "%";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Field_Capacity-percent";
            ProductionGrid = true;
            TotalGridOperation = CropRecordsPCL.WaterModel.TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        /// <summary>
        /// Fractions are multiplied by 100, so a field capacity of 0.28 is shown as 28.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;
            double value;

            // The total root zone is a depth-weighted average of the root and potential root
            // fractions over Zpr__m. With FCr 0.30 over Zr 0.3 m, FCpr 0.25 and Zpr 1.0 m: (0.09 +
            // 0.25 × 0.7) / 1.0 × 100 = 26.5. A missing Zr__m or Zpr__m throws at .Value, and a
            // zero Zpr__m gives a non-finite result. Unknown depths give 0.
            if (hgd is EvaporableZoneHydrologyGridDepth)
                value = e.FCe__percent * 100;
            else if (hgd is RootZoneHydrologyGridDepth)
                value = e.FCr__percent * 100;
            else if (hgd is PotentialRootZoneHydrologyGridDepth)
                value = e.FCpr__percent * 100;
            else if (hgd is TotalRootZoneGridDepth)
                value = ((e.FCr__percent * e.Zr__m!.Value) + (e.FCpr__percent * (e.Zpr__m!.Value - e.Zr__m!.Value))) / e.Zpr__m!.Value * 100;
            else if (hgd is SubsoilHydrologyGridDepth)
                value = e.FCs__percent * 100;
            else if (hgd is TotalProfileHydrologyGridDepth)
                value = e.FC_totalprofile__percent * 100;
            else
                value = 0;

            return value;
        }
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;
            // Limits are the soil characteristics scaled by 100 like the cell values, and are the
            // same for every zone. An empty list throws.
            double wPMin = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 100;
            double fCMax = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 100;

            if (hgd is EvaporableZoneHydrologyGridDepth)
                return (wPMin, fCMax);
            else if (hgd is RootZoneHydrologyGridDepth)
                return (wPMin, fCMax);
            else if (hgd is PotentialRootZoneHydrologyGridDepth)
                return (wPMin, fCMax);
            else if (hgd is TotalRootZoneGridDepth)
                return (wPMin, fCMax);
            else if (hgd is SubsoilHydrologyGridDepth)
                return (wPMin, fCMax);
            else if (hgd is TotalProfileHydrologyGridDepth)
                return (wPMin, fCMax);
            // A depth type outside the six above falls through to this fixed 0–1000 range.
            return (0, 1000);
        }
    }
}
