/*
 * Produces the field-capacity grid in millimetres for each depth zone of the multi-layer water
 * model. The constructor sets the title, units, file name, Sum totalling and a Desert colour map
 * with custom limits. GetWaterModelValuesFromEvapotranspiration picks a cell's field-capacity
 * amount from the evapotranspiration record by depth zone. GetLegendBoundsFromEvapotranspiration
 * derives matching limits from the soil list and the potential root depth.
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
    public class HydrologyGridType_Dynamic_FieldCapacity__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_FieldCapacity__mm()
        {
            Title = "Field Capacity (mm)";
            GridUnits = "mm";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Field_Capacity-mm";
            ProductionGrid = true;
            TotalGridOperation = CropRecordsPCL.WaterModel.TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            LegendSettings.ColorMapMode = GridColorMapMode.UseCustomLimits;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;
            double value;

            // The depth type picks the zone. The total root zone adds the root and potential root
            // zone amounts, and an unrecognised depth yields 0.
            if (hgd is EvaporableZoneHydrologyGridDepth)
                value = e.FCe__mm;
            else if (hgd is RootZoneHydrologyGridDepth)
                value = e.FCr__mm;
            else if (hgd is PotentialRootZoneHydrologyGridDepth)
                value = e.FCpr__mm;
            else if (hgd is TotalRootZoneGridDepth)
                value = e.FCr__mm + e.FCpr__mm;
            else if (hgd is SubsoilHydrologyGridDepth)
                value = e.FCs__mm;
            else if (hgd is TotalProfileHydrologyGridDepth)
                value = e.FC_totalprofile__mm;
            else
                value = 0;

            return value;
        }
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;
            // Soil fractions are scaled by 10 so that multiplying by a thickness in centimetres
            // gives millimetres. For example, a field capacity of 0.3 becomes 3, and 3 × 30 cm =
            // 90 mm. Min and Max throw on an empty list.
            double wPMin = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 10;
            double fCMax = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 10;
            // Zpr__m is nullable and read with .Value, so a missing potential root depth throws. A
            // depth of 1.2 m becomes 120 cm here.
            double zpr = e.Zpr__m.Value.ConvertUnits("m", "cm");
            //Size of each layer
            int E = 10;//evaporable zone (cm)
            int R = 30;//root zone (cm)
            int T = 200;//total profile horizon (cm)
            // Root and total root zones share bounds: the wilting point over the fixed 30 cm up to
            // field capacity over the full potential root depth. The potential root zone spans zpr
            // minus 30 cm, and the subsoil spans 200 cm minus zpr.
            if (hgd is EvaporableZoneHydrologyGridDepth)
                return ((wPMin / 2) * E, (fCMax * E));
            else if (hgd is RootZoneHydrologyGridDepth)
                return ((wPMin * R), (fCMax * zpr));
            else if (hgd is PotentialRootZoneHydrologyGridDepth)
                return ((wPMin * (zpr - R)), (fCMax * (zpr - R)));
            else if (hgd is TotalRootZoneGridDepth)
                return ((wPMin * R), (fCMax * zpr));
            else if (hgd is SubsoilHydrologyGridDepth)
                return ((wPMin * (T - zpr)), (fCMax * (T - zpr)));
            else if (hgd is TotalProfileHydrologyGridDepth)
                return ((wPMin * T), (fCMax * T));
            // Depth types not matched above fall back to a 0–1000 range.
            return (0, 1000);
        }
    }
}
