namespace CropRecordsPCL.WaterModel;

/// <summary>
/// The texture class of a soil from its sand and clay percentages (USDA texture triangle), named
/// as SoilTexturesLoader names them.
/// </summary>
public static class SoilTextureCalculator
{
    public static string getTexture(double sand, double clay)
    {
        double silt = 100 - sand - clay;

        if (silt + 1.5 * clay < 15) return "Sand";
        if (silt + 2 * clay < 30) return "Loamy Sand";
        if (clay >= 40 && silt >= 40) return "Silty Clay";
        if (clay >= 40 && sand <= 45) return "Clay";
        if (clay >= 35 && sand > 45) return "Sandy Clay";
        if (clay >= 27 && sand <= 20) return "Silty Clay Loam";
        if (clay >= 27 && sand <= 45) return "Clay Loam";
        if (clay >= 20 && silt < 28 && sand > 45) return "Sandy Clay Loam";
        if (silt >= 80 && clay < 12) return "Silt";
        if (silt >= 50) return "Silty Loam";
        if (clay >= 7 && sand <= 52) return "Loam";
        return "Sandy Loam";
    }
}
