
namespace CropRecordsPCL.WaterModel.CurveNumber;

public class SoilHydrologicGroupCalculator
{
    /// <summary>
    /// Only exact, case-sensitive names match. Anything else gives Error, which CurveNumber turns
    /// into NaN.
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
    /// Nothing shown fills this list, so the lookups below depend on it being set elsewhere.
    /// </summary>
    private List<CurveNumberRow> CurveNumberRows { get; set; }

    public List<string> CroppingSystems()
    {
        return CurveNumberRows.Select(x => x.CroppingSystem).Distinct().ToList();
    }
    public List<string> SurfaceManagements(string croppingSystem)
    {
        return CurveNumberRows.Where(t => t.CroppingSystem == croppingSystem).Select(x => x.SurfaceManagement).Distinct().ToList();
    }

    public List<string> HydrologicalConditions()
    {
        return [Condition.Poor, Condition.Good];
    }

    /// <summary>
    /// Matching is exact on all three strings and the first matching row wins. No match or an
    /// unknown group gives NaN.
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
    /// Unknown systems give an empty string, which matches no row.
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
