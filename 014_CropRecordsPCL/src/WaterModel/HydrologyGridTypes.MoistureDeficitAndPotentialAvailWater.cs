/*
 * Four dynamic hydrology grid types turn one evapotranspiration result into a per-cell value for a
 * chosen depth layer, and give legend bounds for that layer. Two grids report moisture deficit (mm
 * and percent) and two report total available water (inches and mm). Each constructor sets the
 * display and model flags; both overrides then switch on the runtime type of the
 * IHydrologyGridDepth passed in args. Legend maxima come from the lowest wilting point and highest
 * field capacity in the soil list, mostly scaled by the layer's thickness in the grid's own length
 * unit. A depth type not matched by any case yields a value of 0 and a legend of 0 to 1000.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;

namespace CropRecordsPCL.WaterModel
{
    //  MOISTURE DEFICIT AT DATE - PERCENT and MM
    // ------------------------------------------------------------------------
    public class HydrologyGridType_Dynamic_Moisture_Deficit_at_date__mm : HydrologyGridType_Dynamic
    {
        #region Constructors (1) 

        /// <summary>
        /// Configures a non-standard production grid driven by evapotranspiration and the
        /// multi-layer water model, with the Desert color map and TotalGridOperation.Sum as its
        /// total operation.
        /// </summary>
        public HydrologyGridType_Dynamic_Moisture_Deficit_at_date__mm()
        {
            this.Title = "Moisture Deficit [at date] (mm)";
            this.GridUnits = "mm";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Moisture_Deficit-mm";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth=args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration=args.Evapotranspiration;
            double value;

            // The switch tests the depth object's runtime class case by case, and the first
            // matching type pattern supplies the value.
            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    value = evapotranspiration.De__mm;
                    break;
                case RootZoneHydrologyGridDepth _:
                    value = evapotranspiration.Dr__mm;
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    value = evapotranspiration.Dpr__mm;
                    break;
                case TotalRootZoneGridDepth _:
                    // The total root zone adds the root-zone and potential-root-zone deficits,
                    // e.g. Dr 12 mm plus Dpr 8 mm gives 20 mm.
                    value = evapotranspiration.Dr__mm + evapotranspiration.Dpr__mm;
                    break;
                case SubsoilHydrologyGridDepth _:
                    value = evapotranspiration.Ds__mm;
                    break;
                case TotalProfileHydrologyGridDepth _:
                    value = evapotranspiration.D_totalprofile__mm;
                    break;
                default:
                    // An unrecognised depth type gives 0 rather than throwing.
                    value = 0;
                    break;
            }

            return value;
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(
            GetLegendBoundsFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth = args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration = args.Evapotranspiration;
            List<SoilWaterProperties> soilWaterPropertiesList = args.SoilWaterPropertiesList;

            const int MIN = 0;
            // Wilting point and field capacity can come from different soils, so maxAvTotValue is
            // the widest available-water fraction the list allows; e.g. lowest WP 0.20 and highest
            // FC 0.35 give 0.15.
            var MIN_WILTING_POINT = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            var MAX_FIELD_CAPACITY = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            var maxAvTotValue = MAX_FIELD_CAPACITY - MIN_WILTING_POINT;
            // Zpr is converted to centimetres so it can be combined with the fixed layer depths
            // below, which are also in cm.
            var currentZprValueInCm = UnitConversion.ConvertUnits(evapotranspiration.Zpr__m.Value, "m", "cm");

            // Fixed depths in cm: 10 for the evaporable zone, 30 subtracted from Zpr for the
            // potential root zone, and 200 as the bottom of the profile.
            const int DE_ROOT = 10;
            const int DPR_ROOT = 30;
            const int SUBSOIL = 200;
            (int MIN, double MAX) legendBounds;
            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // By operator precedence, DE_ROOT multiplies only the halved wilting point,
                    // and the field capacity is subtracted from without being scaled.
                    legendBounds = (MIN, MAX_FIELD_CAPACITY - (MIN_WILTING_POINT/2*DE_ROOT));
                    break;
                case RootZoneHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue * currentZprValueInCm);
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    // The layer thickness is Zpr minus 30 cm, e.g. Zpr 90 cm gives 0.15 * 60 = 9;
                    // a Zpr under 30 cm makes this upper bound negative.
                    legendBounds = (MIN, maxAvTotValue * (currentZprValueInCm - DPR_ROOT));
                    break;
                case TotalRootZoneGridDepth _:
                    // Uses the same bound as the root-zone case: the fraction times the full Zpr
                    // depth.
                    legendBounds = (MIN, maxAvTotValue * currentZprValueInCm);
                    break;
                case SubsoilHydrologyGridDepth _:
                    // The subsoil is taken as the span from Zpr down to 200 cm, e.g. Zpr 90 cm
                    // gives 0.15 * 110 = 16.5.
                    legendBounds = (MIN, maxAvTotValue * (SUBSOIL - currentZprValueInCm));
                    break;
                case TotalProfileHydrologyGridDepth _:
                    // The whole 200 cm profile, e.g. 0.15 * 200 = 30.
                    legendBounds = (MIN, maxAvTotValue*SUBSOIL);
                    break;
                default:
                    legendBounds = (MIN, 1000);
                    break;
            }

            return legendBounds;
        }

        #endregion Methods 
    }

    public class HydrologyGridType_Dynamic_Moisture_Deficit_at_date__percent : HydrologyGridType_Dynamic
    {
        #region Constructors (1) 

        /// <summary>
        /// Same flags as the mm deficit grid; only the title, units and file name differ.
        /// </summary>
        public HydrologyGridType_Dynamic_Moisture_Deficit_at_date__percent()
        {
            this.Title = "Moisture Deficit [at date] (%)";
            this.GridUnits = "%";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Moisture_Deficit-percent";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth=args.HydrologyGridDepth;
            Evapotranspiration evap=args.Evapotranspiration;
            double value;

            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // The stored deficit is multiplied by 100 for display, so 0.25 is reported as
                    // 25.
                    value = evap.De__percent * 100;
                    break;
                case RootZoneHydrologyGridDepth _:
                    value = evap.Dr__percent * 100;
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    value = evap.Dpr__percent * 100;
                    break;
                case TotalRootZoneGridDepth _:
                    // A depth-weighted mean: Dr weighted by Zr and Dpr by Zpr minus Zr, divided by
                    // Zpr. E.g. Zr 0.3 m, Zpr 0.9 m, Dr 0.2 and Dpr 0.1 give (0.06 + 0.06) / 0.9 *
                    // 100 ≈ 13.3. A Zpr of 0 divides a double by zero, giving Infinity or NaN and
                    // not an exception.
                    value = (evap.Dr__percent * evap.Zr__m.Value + evap.Dpr__percent * (evap.Zpr__m.Value - evap.Zr__m.Value)) / evap.Zpr__m.Value * 100;
                    break;
                case SubsoilHydrologyGridDepth _:
                    value = evap.Ds__percent * 100;
                    break;
                case TotalProfileHydrologyGridDepth _:
                    value = evap.D_totalprofile__percent * 100;
                    break;
                default:
                    // Unknown depth types give 0, as in the mm grid.
                    value = 0;
                    break;
            }

            return value;
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(
            GetLegendBoundsFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth = args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration = args.Evapotranspiration;
            List<SoilWaterProperties> soilWaterPropertiesList = args.SoilWaterPropertiesList;

            const int MIN = 0;
            var MIN_WILTING_POINT = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            var MAX_FIELD_CAPACITY = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            // Because percent does not grow with layer thickness, no depth is involved; e.g. FC
            // 0.35 and WP 0.20 give 15.
            var maxAvTotValue = (MAX_FIELD_CAPACITY - MIN_WILTING_POINT) * 100;

            (int MIN, double MAX) legendBounds;
            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // Unlike the mm grid, no layer depth multiplies this term. For example, FC
                    // 0.35 and WP 0.20 give (0.35 - 0.10) * 100 = 25.
                    legendBounds = (MIN, (MAX_FIELD_CAPACITY - (MIN_WILTING_POINT/2)) * 100);
                    break;
                case RootZoneHydrologyGridDepth _:
                    // Every layered depth except the evaporable zone shares the single depth-free
                    // bound computed above.
                    legendBounds = (MIN, maxAvTotValue);
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue);
                    break;
                case TotalRootZoneGridDepth _:
                    legendBounds = (MIN, maxAvTotValue);
                    break;
                case SubsoilHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue);
                    break;
                case TotalProfileHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue);
                    break;
                default:
                    // The fallback keeps the fixed 0 to 1000 range used by the other grids, even
                    // though the values here are percentages.
                    legendBounds = (MIN, 1000);
                    break;
            }

            return legendBounds;
        }

        #endregion Methods 
    }

    public class HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__in : HydrologyGridType_Dynamic
    {
        #region Constructors (1) 

        /// <summary>
        /// Same flags as the other grids in this file; it differs in reporting available water in
        /// inches.
        /// </summary>
        public HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__in()
        {
            this.Title = "Potential Plant Avail Water [at date] (in)";
            this.GridUnits = "inches";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Pot_Avail_Water-in";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth=args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration=args.Evapotranspiration;
            double value;

            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    value = evapotranspiration.TAW_evaporable_zone__mm / System.Convert.ToDouble(25.4);
                    break;
                case RootZoneHydrologyGridDepth _:
                    value = evapotranspiration.TAW_rootzone__mm / System.Convert.ToDouble(25.4);
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    value = evapotranspiration.TAW_potential_rootzone__mm / System.Convert.ToDouble(25.4);
                    break;
                case TotalRootZoneGridDepth _:
                    // The two root-zone parts are added in mm before one conversion to inches.
                    value = (evapotranspiration.TAW_rootzone__mm + evapotranspiration.TAW_potential_rootzone__mm) / System.Convert.ToDouble(25.4);
                    break;
                case SubsoilHydrologyGridDepth _:
                    value = evapotranspiration.TAW_subsoil__mm / System.Convert.ToDouble(25.4);
                    break;
                case TotalProfileHydrologyGridDepth _:
                    value = evapotranspiration.TAW_totalprofile__mm / System.Convert.ToDouble(25.4);
                    break;
                default:
                    // Unknown depth types give 0 inches.
                    value = 0;
                    break;
            }

            return value;
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(
            GetLegendBoundsFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth = args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration = args.Evapotranspiration;
            List<SoilWaterProperties> soilWaterPropertiesList = args.SoilWaterPropertiesList;

            const int MIN = 0;
            var MIN_WILTING_POINT = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            var MAX_FIELD_CAPACITY = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            var maxAvTotValue = MAX_FIELD_CAPACITY - MIN_WILTING_POINT;
            // Legend depths are worked out in inches here, e.g. Zpr 0.9 m is about 35.43 in.
            var currentZprValueInIn = UnitConversion.ConvertUnits(evapotranspiration.Zpr__m.Value, "m", "in");
            // The same 0.1, 0.3 and 2.0 m depths the mm grids hold as 10, 30 and 200 cm, expressed
            // in inches (about 3.94, 11.81 and 78.74) and reconverted on every call.
            var DE_ROOT = UnitConversion.ConvertUnits(0.1, "m", "in");
            var DPR_ROOT = UnitConversion.ConvertUnits(0.3, "m", "in");
            var SUBSOIL = UnitConversion.ConvertUnits(2.0, "m", "in");

            (int MIN, double MAX) legendBounds;
            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // Same expression form as the mm grids, but DE_ROOT is now about 3.94 in, so
                    // the scaled term differs from the centimetre version.
                    legendBounds = (MIN, MAX_FIELD_CAPACITY - (MIN_WILTING_POINT/2*DE_ROOT));
                    break;
                case RootZoneHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue * currentZprValueInIn);
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    // E.g. 0.15 * (35.43 - 11.81) ≈ 3.54 in; a Zpr shallower than 0.3 m makes the
                    // bound negative.
                    legendBounds = (MIN, maxAvTotValue * (currentZprValueInIn - DPR_ROOT));
                    break;
                case TotalRootZoneGridDepth _:
                    legendBounds = (MIN, maxAvTotValue * currentZprValueInIn);
                    break;
                case SubsoilHydrologyGridDepth _:
                    // The span from Zpr to 2 m, e.g. 0.15 * (78.74 - 35.43) ≈ 6.5 in.
                    legendBounds = (MIN, maxAvTotValue * (SUBSOIL - currentZprValueInIn));
                    break;
                case TotalProfileHydrologyGridDepth _:
                    // The whole 2 m profile, e.g. 0.15 * 78.74 ≈ 11.8 in.
                    legendBounds = (MIN, maxAvTotValue * SUBSOIL);
                    break;
                default:
                    legendBounds = (MIN, 1000);
                    break;
            }

            return legendBounds;
        }

        #endregion Methods 
    }

    //  POTENTIAL AVAILABLE WATER AT DATE - MM
    // ------------------------------------------------------------------------
    public class HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__mm : HydrologyGridType_Dynamic
    {
        #region Constructors (1) 

        /// <summary>
        /// Same flags as the inches grid; the values are left in millimetres.
        /// </summary>
        public HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__mm()
        {
            this.Title = "Potential Plant Avail Water [at date] (mm)";
            this.GridUnits = "mm";
            this.StandardGrid = false;
            this.EvapoTranspirationConfigured = true;
            this.FileName = "Pot_Avail_Water-mm";
            this.ProductionGrid = true;
            this.TotalGridOperation = TotalGridOperation.Sum;
            LegendSettings.ColorMap = GridColorMapTypes.Desert;
            UsesPercentAvailableWaterDate = false;
            UseMultiLayerWaterModel = true;
        }

        #endregion Constructors 

        #region Methods (2) 

        // Public Methods (2) 

        public override double GetWaterModelValuesFromEvapotranspiration(GetWaterModelValuesFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth=args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration=args.Evapotranspiration;
            double value;

            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    // The evapotranspiration result's TAW figures are returned as they are, so
                    // each case is 25.4 times the matching inches-grid value.
                    value = evapotranspiration.TAW_evaporable_zone__mm;
                    break;
                case RootZoneHydrologyGridDepth _:
                    value = evapotranspiration.TAW_rootzone__mm;
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    value = evapotranspiration.TAW_potential_rootzone__mm;
                    break;
                case TotalRootZoneGridDepth _:
                    // As in the deficit grid, the total root zone is the sum of its two parts,
                    // e.g. 40 mm plus 25 mm gives 65 mm.
                    value = evapotranspiration.TAW_rootzone__mm + evapotranspiration.TAW_potential_rootzone__mm;
                    break;
                case SubsoilHydrologyGridDepth _:
                    value = evapotranspiration.TAW_subsoil__mm;
                    break;
                case TotalProfileHydrologyGridDepth _:
                    value = evapotranspiration.TAW_totalprofile__mm;
                    break;
                default:
                    // Unknown depth types give 0 mm.
                    value = 0;
                    break;
            }

            return value;
        }

        public override (double min, double max) GetLegendBoundsFromEvapotranspiration(
            GetLegendBoundsFromEvapotranspirationArgs args)
        {
            IHydrologyGridDepth gridDepth = args.HydrologyGridDepth;
            Evapotranspiration evapotranspiration = args.Evapotranspiration;
            List<SoilWaterProperties> soilWaterPropertiesList = args.SoilWaterPropertiesList;

            const int MIN = 0;
            var MIN_WILTING_POINT = soilWaterPropertiesList.Min(swp => swp.SoilWaterCharacteristics.WiltingPoint);
            var MAX_FIELD_CAPACITY = soilWaterPropertiesList.Max(swp => swp.SoilWaterCharacteristics.FieldCapacity);
            var maxAvTotValue = MAX_FIELD_CAPACITY - MIN_WILTING_POINT;
            // Legend bounds repeat the mm deficit grid's formulas and centimetre depths exactly,
            // so a change to one set needs the same change here to keep the two legends aligned.
            var currentZprValueInCm = UnitConversion.ConvertUnits( evapotranspiration.Zpr__m.Value, "m", "cm");

            const int DE_ROOT = 10;
            const int DPR_ROOT = 30;
            const int SUBSOIL = 200;
            (int MIN, double MAX) legendBounds;
            switch (gridDepth)
            {
                case EvaporableZoneHydrologyGridDepth _:
                    legendBounds = (MIN, MAX_FIELD_CAPACITY - (MIN_WILTING_POINT/2*DE_ROOT));
                    break;
                case RootZoneHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue * currentZprValueInCm);
                    break;
                case PotentialRootZoneHydrologyGridDepth _:
                    // E.g. Zpr 120 cm and fraction 0.15 give 0.15 * 90 = 13.5.
                    legendBounds = (MIN, maxAvTotValue * (currentZprValueInCm - DPR_ROOT));
                    break;
                case TotalRootZoneGridDepth _:
                    legendBounds = (MIN, maxAvTotValue * currentZprValueInCm);
                    break;
                case SubsoilHydrologyGridDepth _:
                    // E.g. Zpr 120 cm gives 0.15 * 80 = 12; a Zpr deeper than 200 cm makes the
                    // bound negative.
                    legendBounds = (MIN, maxAvTotValue * (SUBSOIL - currentZprValueInCm));
                    break;
                case TotalProfileHydrologyGridDepth _:
                    legendBounds = (MIN, maxAvTotValue * SUBSOIL);
                    break;
                default:
                    // The fallback range matches the other grids for unmatched depth types.
                    legendBounds = (MIN, 1000);
                    break;
            }

            return legendBounds;
        }

        #endregion Methods 
    }
}
