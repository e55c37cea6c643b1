/*
 * Computes volumetric water content in inches for the requested hydrology grid depth, plus a
 * legend range scaled by soil water limits and layer thicknesses. The value method picks a
 * millimetre total from the evapotranspiration result by the depth's runtime type and divides it
 * by 25.4. The legend method multiplies the soil list's extreme wilting point and field capacity
 * by a thickness in inches. That thickness is either fixed or derived from Zpr__m.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    public class HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__in : HydrologyGridType_Dynamic
    {
        public HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__in()
        {
            Title = "Volumetric Water Content [At Time] (in)";
            GridUnits = "inches";
            StandardGrid = false;
            EvapoTranspirationConfigured = true;
            FileName = "Volumetric_Water_Content-in";
            TotalGridOperation = TotalGridOperation.Sum;

            LegendSettings.ColorMap = GridColorMapTypes.Desert;

            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;

        }

        /// <summary>
        /// The type tests run top to bottom and the first match wins. Any other depth type returns
        /// 0. Example: 76.2 mm of root-zone water becomes 3 in.
        /// </summary>
        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;


            if (hgd is EvaporableZoneHydrologyGridDepth eZhgd)
            {
                return et.VWC_evaporable_zone__mm / 25.4;
            }
            else if (hgd is RootZoneHydrologyGridDepth rZhgd)
            {
                return et.VWC_rootzone__mm / 25.4;
            }
            else if (hgd is PotentialRootZoneHydrologyGridDepth pRZhgd)
            {
                return et.VWC_potential_rootzone__mm / 25.4;
            }
            else if (hgd is TotalRootZoneGridDepth tRZhgd)
            {
                // The total root zone adds the root-zone and potential-root-zone millimetres
                // before converting, so 50.8 + 101.6 mm becomes 6 in.
                return (et.VWC_rootzone__mm + et.VWC_potential_rootzone__mm) / 25.4;
            }
            else if (hgd is SubsoilHydrologyGridDepth tsHGD)
            {
                return et.VWC_subsoil__mm / 25.4;
            }
            else if (hgd is TotalProfileHydrologyGridDepth tpHGD)
            {
                return et.VWC_totalprofile__mm / 25.4;
            }

            return 0;

        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(GetLegendBoundsFromEvapotranspirationArgs args)
        {

            var hgd = args.HydrologyGridDepth;
            var et = args.Evapotranspiration;
            var soilWaterPropertiesList = args.SoilWaterPropertiesList;

            // Uses the lowest wilting point and highest field capacity across every soil in the
            // list, not just those under the current depth.
            var min = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            var max = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);

            // Zpr__m is converted to inches once. The fixed thicknesses 0.1, 0.3 and 2 m become
            // about 3.94, 11.81 and 78.74 in.
            var zpr = UnitConversion.ConvertUnits(et.Zpr__m.Value, "m", "in");

            var ed_max = UnitConversion.ConvertUnits(0.1, "m", "in");
            var rz_max = UnitConversion.ConvertUnits(0.3, "m", "in");
            var subsoil_max = UnitConversion.ConvertUnits(2, "m", "in");

            if (hgd is EvaporableZoneHydrologyGridDepth eZhgd)
            {
                // The lower bound takes half the wilting point over the 0.1 m layer. With wilting
                // point 0.1 and field capacity 0.3 the range is 0.05 × 3.94 ≈ 0.20 to 0.3 × 3.94 ≈
                // 1.18.
                return (min/2 * ed_max, max *ed_max);
            }
            else if (hgd is RootZoneHydrologyGridDepth rZhgd)
            {
                // The range runs from wilting point over 0.3 m up to field capacity over the whole
                // Zpr. With Zpr 1 m (39.37 in) that is 1.18 to 11.81. The total root zone branch
                // below uses the same formula.
                return (min * rz_max, max * zpr);
            }
            else if (hgd is PotentialRootZoneHydrologyGridDepth pRZhgd)
            {
                // The thickness is Zpr minus 0.3 m, which is 27.56 in for Zpr 1 m, giving 2.76 to
                // 8.27. A Zpr under 0.3 m makes both bounds negative.
                return (min * (zpr - rz_max), max * (zpr - rz_max));
            }
            else if (hgd is TotalRootZoneGridDepth tRZhgd)
            {
                return (min * rz_max, max * zpr);
            }
            else if (hgd is SubsoilHydrologyGridDepth tsHGD)
            {
                // The thickness is 2 m minus Zpr, which is 39.37 in for Zpr 1 m, giving 3.94 to
                // 11.81. A Zpr over 2 m makes both bounds negative.
                return (min * (subsoil_max - zpr), max * (subsoil_max - zpr));
            }
            else if (hgd is TotalProfileHydrologyGridDepth tpHGD)
            {
                // Uses the full 2 m (78.74 in) thickness, giving 7.87 to 23.62 with the example
                // soils.
                return (min * subsoil_max, max * subsoil_max);
            }

            // An unrecognised depth type gets a fixed 0 to 1000 range.
            return (0, 1000);
        }

    }
}
