
/*
 * Turns a soil texture name into a hydrologic soil group (A to D) and looks up a runoff curve
 * number in a fixed table keyed by cropping system, surface management and hydrologic condition.
 * The option lists and defaults come from the same string constants that key the table, so the
 * choices a caller offers always name existing rows. A lookup has two stages: the row is found by
 * exact string match, then the column is picked by the soil group. Either stage can fail, and a
 * failure gives double.NaN rather than an exception.
 */
namespace CropRecordsPCL.WaterModel.CurveNumber;

public class SoilHydrologicGroupCalculator
{
    /// <summary>
    /// Matching is exact and case-sensitive, so "sandy loam" or a null texture falls through to
    /// Error. The CurveNumber overload that takes a texture then turns Error into NaN.
    /// </summary>
    public static SoilHydrologicGroup GetSoilHydrologicGroup(string texture)
    {
        return texture switch
        {
            "Sand" => SoilHydrologicGroup.A,
            "Loamy Sand" => SoilHydrologicGroup.A,
            "Sandy Loam" => SoilHydrologicGroup.A,

            "Silt" => SoilHydrologicGroup.B,
            "Loam" => SoilHydrologicGroup.B,
            "Silty Loam" => SoilHydrologicGroup.B,

            "Sandy Clay Loam" => SoilHydrologicGroup.C,

            "Clay" => SoilHydrologicGroup.D,
            "Sandy Clay" => SoilHydrologicGroup.D,
            "Silty Clay" => SoilHydrologicGroup.D,
            "Silty Clay Loam" => SoilHydrologicGroup.D,
            "Clay Loam" => SoilHydrologicGroup.D,

            _ => SoilHydrologicGroup.Error
        };
    }
}

[SRDISingleton]
public class CurveNumberModel
{
    /// <summary>
    /// These strings are both the table keys and the values callers must pass back, because lookups
    /// compare strings by exact equality.
    /// </summary>
    public static class CropSystem
    {
        public const string Fallow = "Fallow";
        public const string RowCrops = "Row crops";
        public const string SmallGrain = "Small grain";
        public const string CloseSeededOrBroadcastLegumes = "Close-seeded or broadcast legumes";
    }

    public static class Condition
    {
        public const string Poor = "Poor";
        public const string Good = "Good";
    }

    public static class SurfaceManagement
    {
        public const string BareSoil = "Bare soil";
        public const string CropResidue = "Crop residue";
        public const string StraightRow = "Straight row";
        public const string StraightRowAndCropResidue = "Straight row + Crop residue";
        public const string Contoured = "Contoured";
        public const string ContouredAndCropResidue = "Contoured + Crop residue";
    }

    /// <summary>
    /// Runoff curve numbers of cultivated land by hydrologic soil group A to D (USDA NRCS TR-55,
    /// table 2-2b).
    /// </summary>
    private List<CurveNumberRow> CurveNumberRows { get; set; } =
    [
        new(CropSystem.Fallow, SurfaceManagement.BareSoil, Condition.Poor, 77, 86, 91, 94),
        new(CropSystem.Fallow, SurfaceManagement.BareSoil, Condition.Good, 77, 86, 91, 94),
        new(CropSystem.Fallow, SurfaceManagement.CropResidue, Condition.Poor, 76, 85, 90, 93),
        new(CropSystem.Fallow, SurfaceManagement.CropResidue, Condition.Good, 74, 83, 88, 90),
        new(CropSystem.RowCrops, SurfaceManagement.StraightRow, Condition.Poor, 72, 81, 88, 91),
        new(CropSystem.RowCrops, SurfaceManagement.StraightRow, Condition.Good, 67, 78, 85, 89),
        new(CropSystem.RowCrops, SurfaceManagement.StraightRowAndCropResidue, Condition.Poor, 71, 80, 87, 90),
        new(CropSystem.RowCrops, SurfaceManagement.StraightRowAndCropResidue, Condition.Good, 64, 75, 82, 85),
        new(CropSystem.RowCrops, SurfaceManagement.Contoured, Condition.Poor, 70, 79, 84, 88),
        new(CropSystem.RowCrops, SurfaceManagement.Contoured, Condition.Good, 65, 75, 82, 86),
        new(CropSystem.RowCrops, SurfaceManagement.ContouredAndCropResidue, Condition.Poor, 69, 78, 83, 87),
        new(CropSystem.RowCrops, SurfaceManagement.ContouredAndCropResidue, Condition.Good, 64, 74, 81, 85),
        new(CropSystem.SmallGrain, SurfaceManagement.StraightRow, Condition.Poor, 65, 76, 84, 88),
        new(CropSystem.SmallGrain, SurfaceManagement.StraightRow, Condition.Good, 63, 75, 83, 87),
        new(CropSystem.SmallGrain, SurfaceManagement.StraightRowAndCropResidue, Condition.Poor, 64, 75, 83, 86),
        new(CropSystem.SmallGrain, SurfaceManagement.StraightRowAndCropResidue, Condition.Good, 60, 72, 80, 84),
        new(CropSystem.SmallGrain, SurfaceManagement.Contoured, Condition.Poor, 63, 74, 82, 85),
        new(CropSystem.SmallGrain, SurfaceManagement.Contoured, Condition.Good, 61, 73, 81, 84),
        new(CropSystem.SmallGrain, SurfaceManagement.ContouredAndCropResidue, Condition.Poor, 62, 73, 81, 84),
        new(CropSystem.SmallGrain, SurfaceManagement.ContouredAndCropResidue, Condition.Good, 60, 72, 80, 83),
        new(CropSystem.CloseSeededOrBroadcastLegumes, SurfaceManagement.StraightRow, Condition.Poor, 66, 77, 85, 89),
        new(CropSystem.CloseSeededOrBroadcastLegumes, SurfaceManagement.StraightRow, Condition.Good, 58, 72, 81, 85),
        new(CropSystem.CloseSeededOrBroadcastLegumes, SurfaceManagement.Contoured, Condition.Poor, 64, 75, 83, 85),
        new(CropSystem.CloseSeededOrBroadcastLegumes, SurfaceManagement.Contoured, Condition.Good, 55, 69, 78, 83),
    ];

    /// <summary>
    /// Distinct keeps the order of first appearance, so this gives Fallow, Row crops, Small grain,
    /// then the legumes system.
    /// </summary>
    public List<string> CroppingSystems()
    {
        return CurveNumberRows.Select(x => x.CroppingSystem).Distinct().ToList();
    }
    /// <summary>
    /// An unknown cropping system matches no rows and gives an empty list. For the legumes system
    /// the list is only Straight row and Contoured, because the table has no residue rows for it.
    /// </summary>
    public List<string> SurfaceManagements(string croppingSystem)
    {
        return CurveNumberRows.Where(t => t.CroppingSystem == croppingSystem).Select(x => x.SurfaceManagement).Distinct().ToList();
    }

    /// <summary>
    /// This list is fixed rather than read from the table, because every table row appears in both
    /// a Poor and a Good form.
    /// </summary>
    public List<string> HydrologicalConditions()
    {
        return [Condition.Poor, Condition.Good];
    }

    /// <summary>
    /// The first row matching all three strings wins. For example, Row crops, Straight row, Good
    /// with group C gives 85. NaN comes back when no row matches, or when the group is anything
    /// other than A to D, such as Error.
    /// </summary>
    public double CurveNumber(string croppingSystem, string surfaceManagement, string hydrologicalCondition, SoilHydrologicGroup soilHydrologicGroup)
    {
        var matchingRow = CurveNumberRows.Where(t => t.CroppingSystem == croppingSystem)
            .Where(t => t.SurfaceManagement == surfaceManagement)
            .Where(t => t.HydrologicCondition == hydrologicalCondition).FirstOrDefault();
        if (matchingRow is null) return double.NaN;

        switch (soilHydrologicGroup)
        {
            case SoilHydrologicGroup.A: return matchingRow.CurveNumberGroupA;
            case SoilHydrologicGroup.B: return matchingRow.CurveNumberGroupB;
            case SoilHydrologicGroup.C: return matchingRow.CurveNumberGroupC;
            case SoilHydrologicGroup.D: return matchingRow.CurveNumberGroupD;
            default: return double.NaN;
        }
    }

    /// <summary>
    /// Example: texture "Loam" maps to group B, and with Small grain, Straight row + Crop residue,
    /// Good the result is 72. An unrecognised texture gives NaN through the Error group.
    /// </summary>
    public double CurveNumber(string croppingSystem, string surfaceManagement, string hydrologicCondition, string soilTexture)
    {
        var soilHydrologicGroup = SoilHydrologicGroupCalculator.GetSoilHydrologicGroup(soilTexture);
        return CurveNumber(croppingSystem, surfaceManagement, hydrologicCondition, soilHydrologicGroup);
    }

    public string GetDefaultCroppingSystem()
    {
        return CropSystem.SmallGrain;
    }

    /// <summary>
    /// Each non-empty default here, combined with a Poor or Good condition, names a row that
    /// exists. Unknown systems get an empty string, which matches no row, so a later CurveNumber
    /// call returns NaN.
    /// </summary>
    public string GetDefaultSurfaceManagement(string cropSystem)
    {
        return cropSystem switch
        {
            CropSystem.Fallow => SurfaceManagement.CropResidue,
            CropSystem.RowCrops or CropSystem.SmallGrain => SurfaceManagement.StraightRowAndCropResidue,
            CropSystem.CloseSeededOrBroadcastLegumes => SurfaceManagement.StraightRow, 
            _ => string.Empty
        };

    }

    public string GetDefaultCondition()
    {
        return Condition.Good;
    }
}

/// <summary>
/// The setters are private, so a row's keys and values can only be set through the constructor.
/// </summary>
public class CurveNumberRow
{
    public string CroppingSystem { get; private set; } = "";
    public string SurfaceManagement { get; private set; } = "";
    public string HydrologicCondition { get; private set; } = "";
    public double CurveNumberGroupA { get; private set; }
    public double CurveNumberGroupB { get; private set; }
    public double CurveNumberGroupC { get; private set; }
    public double CurveNumberGroupD { get; private set; }
    public CurveNumberRow(string croppingSystem, string surfaceManagement, string hydrologicCondition, double curveNumberGroupA, double curveNumberGroupB, double curveNumberGroupC, double curveNumberGroupD)
    {
        CroppingSystem = croppingSystem;
        SurfaceManagement = surfaceManagement;
        HydrologicCondition = hydrologicCondition;
        CurveNumberGroupA = curveNumberGroupA;
        CurveNumberGroupB = curveNumberGroupB;
        CurveNumberGroupC = curveNumberGroupC;
        CurveNumberGroupD = curveNumberGroupD;
    }
}
