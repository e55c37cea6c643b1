/*
 * Produces the soil moisture deficit grid in inches for each depth zone of the multi-layer water
 * model. GetWaterModelValuesFromEvapotranspiration converts the zone's millimetre deficit from the
 * evapotranspiration record. GetLegendBoundsFromEvapotranspiration sets a range from zero up to
 * the available water the soils could hold over that zone's thickness. It uses the soil list and
 * the potential root depth.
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
    public class HydrologyGridType_Dynamic_Moisture_Deficit_at_date__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Moisture_Deficit_at_date__in()
        {
            Title = "Moisture Deficit [at date] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Moisture_Deficit-in";
            ProductionGrid = true;
            TotalGridOperation = CropRecordsPCL.WaterModel.TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;
            double value;

            // Each zone's deficit is divided by 25.4 mm per inch. The total root zone sums the
            // root and potential root deficits first, so 30 mm plus 20.8 mm gives 2 in. An unknown
            // depth yields 0.
            if (hgd is EvaporableZoneHydrologyGridDepth)
                value = e.De__mm / 25.4;
            else if (hgd is RootZoneHydrologyGridDepth)
                value = e.Dr__mm / 25.4;
            else if (hgd is PotentialRootZoneHydrologyGridDepth)
                value = e.Dpr__mm / 25.4;
            else if (hgd is TotalRootZoneGridDepth)
                value = (e.Dr__mm + e.Dpr__mm) / 25.4;
            else if (hgd is SubsoilHydrologyGridDepth)
                value = e.Ds__mm / 25.4;
            else if (hgd is TotalProfileHydrologyGridDepth)
                value = e.D_totalprofile__mm / 25.4;
            else
                value = 0;

            return value;
        }
        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var hgd = args.HydrologyGridDepth;
            var e = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;
            // The lower bound is 0 for every zone.
            int min = 0;
            // Unlike the field-capacity grids, these fractions are not rescaled. Min and Max throw
            // on an empty list.
            double wPMin = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            double fCMax = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            // This is the widest available-water fraction: the lowest wilting point against the
            // highest field capacity, which may come from different soils.
            double awc = fCMax - wPMin;
            // Zpr__m is read with .Value, so a missing depth throws. A depth of 1.0 m gives about
            // 39.37 in.
            double zrinInches = e.Zpr__m.Value.ConvertUnits("m", "in"); //root zone depth
            // Fixed layer depths in inches: 0.1 m ≈ 3.94, 0.3 m ≈ 11.81 and 2.0 m ≈ 78.74.
            double E = 0.1.ConvertUnits("m", "in");//evaporable zone (in)
            double R = 0.3.ConvertUnits("m", "in");//root zone (in)
            double T = 2.0.ConvertUnits("m", "in");//total profile horizon (in)

            // Take fCMax 0.35, wPMin 0.15 and Zpr 1.0 m, so awc is 0.20. The root zone then tops
            // out at 0.20 × 39.37 ≈ 7.87 in, and the evaporable zone at (0.35 − 0.075) × 3.94 ≈
            // 1.08 in. The potential root zone removes the 11.81 in root layer, and the subsoil is
            // what remains of the 78.74 in profile.
            if (hgd is EvaporableZoneHydrologyGridDepth)
                return (min, (fCMax - (wPMin / 2)) * E);
            else if (hgd is RootZoneHydrologyGridDepth)
                return (min, awc * zrinInches);
            else if (hgd is PotentialRootZoneHydrologyGridDepth)
                return (min, awc * (zrinInches - R));
            else if (hgd is TotalRootZoneGridDepth)
                return (min, awc * zrinInches);
            else if (hgd is SubsoilHydrologyGridDepth)
                return (min, awc * (T - zrinInches));
            else if (hgd is TotalProfileHydrologyGridDepth)
                return (min, awc * T);
            // Depth types outside these six get a 0–1000 range.
            return (0, 1000);
        }
    }
}
