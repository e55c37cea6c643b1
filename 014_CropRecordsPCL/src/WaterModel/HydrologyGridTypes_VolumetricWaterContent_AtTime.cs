/*
 * Two dynamic hydrology grid types report volumetric soil water content: one as a depth of water
 * in millimetres, one as percent by volume. For a requested depth layer, each reads the matching
 * field from the evapotranspiration result. Each derives legend limits from the lowest wilting
 * point and highest field capacity in the soil list, scaled to the layer's thickness where needed.
 * Both constructors fix the title, units, file name, totalling rule and colour map, and mark the
 * grid as evapotranspiration-configured and multi-layer.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Millimetre variant: its values are depths of water, so the total root zone is a plain sum of
    /// two layers and the totalling operation is Sum.
    /// </summary>
    public class HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm()
        {
            this.Title = "Volumetric Water Content [At Time] (mm)";
            this.GridUnits = "mm";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Volumetric_Water_Content-mm";
            this.TotalGridOperation = TotalGridOperation.Sum;
            this.LegendSettings.ColorMap = GridColorMapTypes.Desert;
            this.LegendSettings.ColorMapMode = GridColorMapMode.UseCustomLimits;
            // Fixed 0 to 1000 legend under custom limits; the %Vol variant sets neither setting.
            this.LegendSettings.ColorMapRange = new GridColorRange(0, 1000);
            this.UsesPercentAvailableWaterDate = false;
            this.UseMultiLayerWaterModel = true;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var depth = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            // Depth cases are type patterns tested top to bottom; a depth type not listed falls to
            // default and yields 0.
            switch (depth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    return et.VWC_evaporable_zone__mm;
                case RootZoneHydrologyGridDepth _:
                    return et.VWC_rootzone__mm;
                case PotentialRootZoneHydrologyGridDepth _:
                    return et.VWC_potential_rootzone__mm;
                case TotalRootZoneGridDepth _:
                    // Total root zone is the root zone plus the potential root zone, added
                    // directly since both are millimetres.
                    return et.VWC_rootzone__mm + et.VWC_potential_rootzone__mm;
                case SubsoilHydrologyGridDepth _:
                    return et.VWC_subsoil__mm;
                case TotalProfileHydrologyGridDepth _:
                    return et.VWC_totalprofile__mm;
                default:
                    return 0;
            }
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var depth = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            var swpList = args.SoilWaterPropertiesList;

            // The smallest wilting point and largest field capacity across all soils give one
            // legend covering every soil. The factor 10 means that, for volume fractions,
            // multiplying by a thickness in cm yields mm.
            var ll = swpList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 10;
            var ul = swpList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 10;
            // Zpr__m.Value is read before the switch, so every depth, including the evaporable
            // zone and default, needs it to have a value.
            var zpr_cm = UnitConversion.ConvertUnits(et.Zpr__m.Value, "m", "cm");

            // Layer thicknesses in cm: evaporable zone 10, top of the root zone 30, whole profile
            // 200.
            var zoneWidth_cm = 10;
            var topZone_cm = 30;
            var profileWidth_cm = 200;

            switch (depth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // The evaporable zone halves its lower bound: with wilting point 0.1 and field
                    // capacity 0.35, ll is 1 and ul is 3.5, giving (5, 35).
                    return (ll / 2 * zoneWidth_cm, ul * zoneWidth_cm);
                case RootZoneHydrologyGridDepth _:
                    // Runs from a dry 30 cm top layer to a wet layer as deep as Zpr: with ll 1, ul
                    // 3.5 and Zpr 1.2 m (120 cm) this is (30, 420); the total root zone uses the
                    // same bounds.
                    return (ll * topZone_cm, ul * zpr_cm);
                case PotentialRootZoneHydrologyGridDepth _:
                    return (ll * (zpr_cm - topZone_cm), ul * (zpr_cm - topZone_cm));
                case TotalRootZoneGridDepth _:
                    return (ll * topZone_cm, ul * zpr_cm);
                case SubsoilHydrologyGridDepth _:
                    // Subsoil is the part of the 200 cm profile below Zpr: at 120 cm it is 80 cm
                    // thick, giving (80, 280). A Zpr over 2 m makes this thickness and both bounds
                    // negative, as a Zpr under 0.3 m does for the potential root zone.
                    return (ll * (profileWidth_cm - zpr_cm), ul * (profileWidth_cm - zpr_cm));
                case TotalProfileHydrologyGridDepth _:
                    return (ll * profileWidth_cm, ul * profileWidth_cm);
                default:
                    return (0, 1000);
            }
        }
    }

    /// <summary>
    /// Percent-by-volume variant: percentages don't add across layers, so totals use Average and
    /// the total root zone is depth-weighted.
    /// </summary>
    public class HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__percentVol : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__percentVol()
        {
            this.Title = "Volumetric Water Content [At Time] (%Vol)";
            this.GridUnits = "%Vol";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Volumetric_Water_Content-%Vol";
            this.TotalGridOperation = TotalGridOperation.Average;
            this.LegendSettings.ColorMap = GridColorMapTypes.Desert;
            this.UsesPercentAvailableWaterDate = false;
            this.UseMultiLayerWaterModel = true;
        }

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            var depth = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            switch (depth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // Each source field is multiplied by 100 for %Vol output, so 0.25 becomes 25.
                    return et.VWC_evaporable_zone__percent * 100;
                case RootZoneHydrologyGridDepth _:
                    return et.VWC_root_zone__percent * 100;
                case PotentialRootZoneHydrologyGridDepth _:
                    return et.VWC_potential_rootzone__percent * 100;
                case TotalRootZoneGridDepth _:
                    // Depth-weighted mean of the root zone over Zr and the potential root zone
                    // over Zpr minus Zr. With 0.30 over 0.3 m and 0.20 over the rest of 1.2 m,
                    // (0.09 + 0.18) / 1.2 = 0.225, returned as 22.5. Both Zr__m and Zpr__m must
                    // have values.
                    return (et.VWC_root_zone__percent * et.Zr__m.Value + et.VWC_potential_rootzone__percent * (et.Zpr__m.Value - et.Zr__m.Value)) / et.Zpr__m.Value * 100;
                case SubsoilHydrologyGridDepth _:
                    return et.VWC_subsoil__percent * 100;
                case TotalProfileHydrologyGridDepth _:
                    return et.VWC_totalprofile__percent * 100;
                default:
                    return 0;
            }
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var depth = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            var swpList = args.SoilWaterPropertiesList;

            // Same soil extremes as the mm variant but scaled by 100 into percent; no thickness
            // enters, so these bounds don't depend on Zpr.
            var ll = swpList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 100;
            var ul = swpList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 100;

            switch (depth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // Only the evaporable zone halves the lower bound: with wilting point 0.1 and
                    // field capacity 0.35 it gets (5, 35), and every other listed depth gets (10,
                    // 35).
                    return (ll / 2, ul);
                case RootZoneHydrologyGridDepth _:
                    return (ll, ul);
                case PotentialRootZoneHydrologyGridDepth _:
                    return (ll, ul);
                case TotalRootZoneGridDepth _:
                    return (ll, ul);
                case SubsoilHydrologyGridDepth _:
                    return (ll, ul);
                case TotalProfileHydrologyGridDepth _:
                    return (ll, ul);
                default:
                    // Unlisted depth types get 0 to 1000.
                    return (0, 1000);
            }
        }
    }
}
