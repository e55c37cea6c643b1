/*
 * Two dynamic hydrology grid types report the wilting-point water held in a depth layer: one in
 * inches, one in millimetres. For a requested depth, each picks the matching wilting-point depth
 * from the evapotranspiration result, summing root zone and potential root zone for the total root
 * zone. Legend limits scale the smallest wilting point and largest field capacity in the soil list
 * by the layer's thickness. That thickness uses 10, 30 and 200 cm layers expressed in the grid's
 * own unit. Both types are flagged as production grids, totalled by Sum and drawn from the
 * multi-layer water model.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Inch variant: values are the millimetre fields divided by 25.4, the number of millimetres in
    /// an inch.
    /// </summary>
    public class HydrologyGridType_Dynamic_WiltingPoint__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_WiltingPoint__in()
        {
            this.Title = "Wilting Point (in)";
            this.GridUnits = "inches";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Wilting_Point-in";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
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
                    // For example, 50.8 mm of wilting-point water returns 2 in; unlisted depth
                    // types return 0.
                    return et.WPe__mm / 25.4;
                case RootZoneHydrologyGridDepth _:
                    return et.WPr__mm / 25.4;
                case PotentialRootZoneHydrologyGridDepth _:
                    return et.WPpr__mm / 25.4;
                case TotalRootZoneGridDepth _:
                    // The two layers are added in mm before converting, which gives the same
                    // result as converting each one.
                    return (et.WPr__mm + et.WPpr__mm) / 25.4;
                case SubsoilHydrologyGridDepth _:
                    return et.WPs__mm / 25.4;
                case TotalProfileHydrologyGridDepth _:
                    return et.WP_totalprofile__mm / 25.4;
                default:
                    return 0;
            }
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var depth = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            var swpList = args.SoilWaterPropertiesList;

            // Unlike the mm variants, the soil values are not scaled, so for volume fractions
            // multiplying by a thickness in inches yields inches.
            var ll = swpList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            var ul = swpList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            // Zpr__m.Value is read before the switch, so every depth needs it to have a value.
            var zpr_in = UnitConversion.ConvertUnits(et.Zpr__m.Value, "m", "in");
            // The same 0.1, 0.3 and 2.0 m thicknesses as the cm constants below, converted to
            // inches (about 3.94, 11.81 and 78.74).
            var zoneWidth_in = UnitConversion.ConvertUnits(0.1, "m", "in");
            var topZone_in = UnitConversion.ConvertUnits(0.3, "m", "in");
            var profileWidth_in = UnitConversion.ConvertUnits(2.0, "m", "in");

            switch (depth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // The evaporable lower bound is not halved here: with wilting point 0.1 and
                    // field capacity 0.35 this is about (0.39, 1.38).
                    return (ll * zoneWidth_in, ul * zoneWidth_in); 
                case RootZoneHydrologyGridDepth _:
                    // Root and total root zone run from a dry top layer to a wet layer as deep as
                    // Zpr: with Zpr 1.2 m (about 47.24 in) this is about (1.18, 16.54).
                    return (ll * topZone_in, ul * zpr_in);
                case PotentialRootZoneHydrologyGridDepth _:
                    return (ll * (zpr_in - topZone_in), ul * (zpr_in - topZone_in));
                case TotalRootZoneGridDepth _:
                    return (ll * topZone_in, ul * zpr_in);
                case SubsoilHydrologyGridDepth _:
                    // Subsoil is the rest of the 2 m profile, about 31.50 in when Zpr is 1.2 m,
                    // giving about (3.15, 11.02). A Zpr beyond 2 m turns the width and both bounds
                    // negative.
                    return (ll * (profileWidth_in - zpr_in), ul * (profileWidth_in - zpr_in));
                case TotalProfileHydrologyGridDepth _:
                    return (ll * profileWidth_in, ul * profileWidth_in);
                default:
                    return (0, 1000);
            }
        }
    }

    /// <summary>
    /// Millimetre variant: its legend bounds match the volumetric millimetre grid except that the
    /// evaporable lower bound is not halved.
    /// </summary>
    public class HydrologyGridType_Dynamic_WiltingPoint__mm : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_WiltingPoint__mm()
        {
            this.Title = "Wilting Point (mm)";
            this.GridUnits = "mm";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Wilting_Point-mm";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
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
                    return et.WPe__mm;
                case RootZoneHydrologyGridDepth _:
                    return et.WPr__mm;
                case PotentialRootZoneHydrologyGridDepth _:
                    return et.WPpr__mm;
                case TotalRootZoneGridDepth _:
                    // Sum of the root zone and potential root zone wilting-point depths.
                    return et.WPr__mm + et.WPpr__mm;
                case SubsoilHydrologyGridDepth _:
                    return et.WPs__mm;
                case TotalProfileHydrologyGridDepth _:
                    return et.WP_totalprofile__mm;
                default:
                    return 0;
            }
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {
            var depth = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            var swpList = args.SoilWaterPropertiesList;

            // Times 10 so that, for volume fractions, multiplying by a thickness in cm gives mm:
            // wilting point 0.1 and field capacity 0.35 give ll 1 and ul 3.5.
            var ll = swpList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint) * 10;
            var ul = swpList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity) * 10;
            var zpr_cm = UnitConversion.ConvertUnits(et.Zpr__m.Value, "m", "cm");
            var zoneWidth_cm = 10;
            var topZone_cm = 30;
            var profileWidth_cm = 200;

            switch (depth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // With ll 1 and ul 3.5, the 10 cm evaporable zone gives (10, 35).
                    return (ll * zoneWidth_cm, ul * zoneWidth_cm);
                case RootZoneHydrologyGridDepth _:
                    return (ll * topZone_cm, ul * zpr_cm);
                case PotentialRootZoneHydrologyGridDepth _:
                    return (ll * (zpr_cm - topZone_cm), ul * (zpr_cm - topZone_cm));
                case TotalRootZoneGridDepth _:
                    return (ll * topZone_cm, ul * zpr_cm);
                case SubsoilHydrologyGridDepth _:
                    // With Zpr 120 cm, the 80 cm subsoil gives (80, 280).
                    return (ll * (profileWidth_cm - zpr_cm), ul * (profileWidth_cm - zpr_cm));
                case TotalProfileHydrologyGridDepth _:
                    return (ll * profileWidth_cm, ul * profileWidth_cm);
                default:
                    // Depth types not listed fall back to a 0 to 1000 legend.
                    return (0, 1000);
            }
        }
    }
}
