/*
 * Resolves a hydrology grid choice, given as a display name, an interval and a unit, to a concrete
 * HydrologyGridType object. The three All… methods supply the option lists. GetHydrologyGridType
 * matches the name against the HydrologyGrids constants and passes interval and unit to one
 * private per-quantity method, which picks the class. The class keeps no state, and each
 * successful lookup builds a new instance. Unsupported combinations come back as null rather than
 * throwing, so callers must check the result.
 */
using CropRecordsPCL.WaterModel;

namespace CropRecordsPCL.QualeVex.HydrologyGrids;

[SRDISingleton]
public class HydrologyGridTypeFinder
{
    /// <summary>
    /// Display names that serve both as list entries and as the exact keys GetHydrologyGridType
    /// matches on, so renaming one changes what callers must pass.
    /// </summary>
    public static class HydrologyGrids
    {
        public const string FieldCapacity = "Field Capacity";
        public const string WiltingPoint = "Wilting Point";
        public const string VolumetricWaterContent = "Volumetric Water Content";
        public const string PotentialPlantAvailableWater = "Potential Plant Available Water";
        public const string ActualPlantAvailableWater = "Actual Plant Available Water";
        public const string MoistureDeficit = "Moisture Deficit";
        public const string SoilEvaporation = "Soil Evaporation";
        public const string Evapotranspiration = "Evapotranspiration";
        public const string Runoff = "Runoff";
        public const string Infiltration = "Infiltration";
        public const string GroundwaterRecharge = "Groundwater Recharge";
    }

    /// <summary>
    /// Lists the eleven names in this order. Every entry has a matching arm in GetHydrologyGridType
    /// and resolves at least for a non-cumulative interval in mm.
    /// </summary>
    public List<string> AllHydrologyGridTypeNames() =>
    [
        HydrologyGrids.FieldCapacity,
        HydrologyGrids.WiltingPoint,
        HydrologyGrids.VolumetricWaterContent,
        HydrologyGrids.PotentialPlantAvailableWater,
        HydrologyGrids.ActualPlantAvailableWater,
        HydrologyGrids.MoistureDeficit,
        HydrologyGrids.SoilEvaporation,
        HydrologyGrids.Evapotranspiration,
        HydrologyGrids.Runoff,
        HydrologyGrids.Infiltration,
        HydrologyGrids.GroundwaterRecharge
    ];

    /// <summary>
    /// These are the exact strings HydrologyGridTypeUnitFactory recognises, and it turns "%" into
    /// percent. Percent resolves only for Field Capacity, Wilting Point, Volumetric Water Content,
    /// both plant available water entries and Moisture Deficit; the other five names give null for
    /// it.
    /// </summary>
    public List<string> AllHydrologyGridTypeUnits() =>
    [
        "%",
        "mm",
        "inches"
    ];

    /// <summary>
    /// Interval labels offered to callers. The lookups below take HydrologyGridInterval values and
    /// test only for Cumulative, so every other interval is treated as at-time.
    /// </summary>
    public List<string> AllHydrologyGridIntervals() =>
    [
        "At Time",
        "Cumulative"
    ];

    /// <summary>
    /// Dispatches on an exact, case-sensitive match of gridTypeName, and any other name returns
    /// null. Example: ("Runoff", Cumulative, inches) reaches GetRunOffGridType, takes its
    /// cumulative branch and returns a new HydrologyGridType_Dynamic_Runoff_Cummulative__in, while
    /// ("Field Capacity", Cumulative, mm) returns null.
    /// </summary>
    public HydrologyGridType? GetHydrologyGridType(string gridTypeName, HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit) => gridTypeName switch
    {
        HydrologyGrids.FieldCapacity => GetFieldCapacityGridType(interval, unit),
        HydrologyGrids.WiltingPoint => GetWiltingPointGridType(interval, unit),
        HydrologyGrids.VolumetricWaterContent => GetVolumetricWaterContentGridType(interval, unit),
        HydrologyGrids.PotentialPlantAvailableWater => GetPotentialPlantAvailableWaterGridType(interval, unit),
        HydrologyGrids.ActualPlantAvailableWater => GetActualPlantAvailableWaterGridType(interval, unit),
        HydrologyGrids.MoistureDeficit => GetMoistureDeficitGridType(interval, unit),
        HydrologyGrids.SoilEvaporation => GetSoilEvaporationGridType(interval, unit),
        HydrologyGrids.Evapotranspiration => GetEvapotranspirationGridType(interval, unit),
        HydrologyGrids.Runoff => GetRunOffGridType(interval, unit),
        HydrologyGrids.Infiltration => GetInfiltrationGridType(interval, unit),
        HydrologyGrids.GroundwaterRecharge => GetGroundWaterRechargeGridType(interval, unit),
        _ => null
    };

    /// <summary>
    /// Field capacity exists only as an at-time grid, in mm, inches or percent.
    /// </summary>
    private HydrologyGridType? GetFieldCapacityGridType(HydrologyGridInterval interval, HydrologyGridTypeUnit unit)
    {
        // Cumulative returns null before the unit is examined.
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        // A unit value outside the three named ones falls to the discard arm and returns null.
        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_FieldCapacity__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_FieldCapacity__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_FieldCapacity__percent(),
            _ => null
        };
    }

    /// <summary>
    /// Same shape as field capacity: at-time only, with mm, inches and percent classes. Cumulative
    /// or an unlisted unit gives null.
    /// </summary>
    private HydrologyGridType? GetWiltingPointGridType(HydrologyGridInterval interval, HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_WiltingPoint__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_WiltingPoint__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_WiltingPoint__percent(),
            _ => null
        };
    }

    /// <summary>
    /// At-time only; percent maps to the class suffixed percentVol rather than percent.
    /// </summary>
    private HydrologyGridType? GetVolumetricWaterContentGridType(HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__percentVol(
            ),
            _ => null
        };
    }

    /// <summary>
    /// Resolves to reference evapotranspiration classes for both intervals, but only for mm and
    /// inches; percent yields null in either branch.
    /// </summary>
    private HydrologyGridType? GetEvapotranspirationGridType(HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit)
    {
        // Cumulative picks the running-total classes, while the branch below uses classes named
        // per day. The same unit label therefore means a total in one branch and a daily rate in
        // the other.
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return unit switch
            {
                HydrologyGridTypeUnit.mm =>
                    new HydrologyGridType_Dynamic_ReferenceEvapotranspirationCummulative_mm(),
                HydrologyGridTypeUnit.inches =>
                    new HydrologyGridType_Dynamic_ReferenceEvapotranspirationCummulative_inches(),
                _ => null
            };
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm =>
                new HydrologyGridType_Dynamic_ReferenceEvapotranspirationAtTime_mm_per_day(),
            HydrologyGridTypeUnit.inches =>
                new HydrologyGridType_Dynamic_ReferenceEvapotranspirationAtTime_inches_per_day(),
            _ => null
        };
    }

    /// <summary>
    /// Both intervals are supported, in mm and inches only. For example, (Cumulative, mm) gives the
    /// Cummulative_at_date mm class, and a non-cumulative interval with percent gives null.
    /// </summary>
    private HydrologyGridType? GetSoilEvaporationGridType(HydrologyGridInterval interval, HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return unit switch
            {
                HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Soil_Evaporation_Cummulative_at_date__mm(),
                HydrologyGridTypeUnit.inches =>
                    new HydrologyGridType_Dynamic_Soil_Evaporation_Cummulative_at_date__in(),
                _ => null
            };
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Soil_Evaporation_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Soil_Evaporation_at_date__in(),
            _ => null
        };
    }

    /// <summary>
    /// Actual plant available water: at-time only, in mm, inches or percent, using the
    /// Avail_Water_at_date classes.
    /// </summary>
    private HydrologyGridType? GetActualPlantAvailableWaterGridType(HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Avail_Water_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Avail_Water_at_date__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_Avail_Water_at_date__percent(),
            _ => null
        };
    }

    /// <summary>
    /// Moisture deficit: at-time only, in mm, inches or percent; Cumulative returns null.
    /// </summary>
    private HydrologyGridType? GetMoistureDeficitGridType(HydrologyGridInterval interval, HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Moisture_Deficit_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Moisture_Deficit_at_date__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_Moisture_Deficit_at_date__percent(),
            _ => null
        };
    }

    private HydrologyGridType? GetPotentialEvaporableWaterGridType(HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__percent(),
            _ => null
        };
    }

    /// <summary>
    /// Potential plant available water: at-time only, mapping to the Potential_Avail_Water_at_date
    /// classes in mm, inches or percent.
    /// </summary>
    private HydrologyGridType? GetPotentialPlantAvailableWaterGridType(HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return null;
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__in(),
            HydrologyGridTypeUnit.percent => new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__percent(),
            _ => null
        };
    }

    /// <summary>
    /// Runoff supports both intervals in mm and inches; percent returns null in either branch.
    /// </summary>
    private HydrologyGridType? GetRunOffGridType(HydrologyGridInterval interval, HydrologyGridTypeUnit unit)
    {
        // Cumulative is tested first, and every other interval value reaches the at-date switch
        // below.
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return unit switch
            {
                HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Runoff_Cummulative__mm(),
                HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Runoff_Cummulative__in(),
                _ => null
            };
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Runoff_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Runoff_at_date__in(),
            _ => null
        };
    }

    /// <summary>
    /// Same layout as runoff: cumulative and at-date classes for mm and inches, and null for
    /// percent.
    /// </summary>
    private HydrologyGridType? GetInfiltrationGridType(HydrologyGridInterval interval, HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return unit switch
            {
                HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Infiltration_Cummulative__mm(),
                HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Infiltration_Cummulative__in(),
                _ => null
            };
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_Infiltration_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_Infiltration_at_date__in(),
            _ => null
        };
    }

    /// <summary>
    /// Groundwater recharge: cumulative or at-date classes for mm and inches; percent or any
    /// unlisted unit returns null.
    /// </summary>
    private HydrologyGridType? GetGroundWaterRechargeGridType(HydrologyGridInterval interval,
        HydrologyGridTypeUnit unit)
    {
        if (interval == HydrologyGridInterval.Cumulative)
        {
            return unit switch
            {
                HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_GroundWaterRecharge_Cummulative__mm(),
                HydrologyGridTypeUnit.inches =>
                    new HydrologyGridType_Dynamic_GroundWaterRecharge_Cummulative__in(),
                _ => null
            };
        }

        return unit switch
        {
            HydrologyGridTypeUnit.mm => new HydrologyGridType_Dynamic_GroundWaterRecharge_at_date__mm(),
            HydrologyGridTypeUnit.inches => new HydrologyGridType_Dynamic_GroundWaterRecharge_at_date__in(),
            _ => null
        };
    }
}
