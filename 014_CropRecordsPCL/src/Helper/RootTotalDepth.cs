namespace CropRecordsPCL.Helper;

/// <summary>
/// How a crop's roots spread with depth and time: the rooting front deepens evenly from seeding
/// to the crop's maximum depth (RootDistribution's dmax) on day 100, and the share of roots above
/// a depth d follows Fan et al. (2016): 1 / (1 + (d / d50)^c).
/// </summary>
public static class RootTotalDepth
{
    private const double DaysToReachMaximumRootDepth = 100;

    /// <summary>
    /// The rooting depth (cm) the given number of days after seeding; 0 before seeding.
    /// </summary>
    private static double RootDepth_cm(double daysSinceSeeding, Crop.CropTypes cropType)
    {
        double fractionOfGrowth = Math.Clamp(daysSinceSeeding / DaysToReachMaximumRootDepth, 0, 1);
        return RootDistribution.get_dmax(cropType) * fractionOfGrowth;
    }

    /// <summary>
    /// The share of the crop's roots lying between x and y cm deep, the given number of days after
    /// seeding; nothing grows below the rooting depth of that day.
    /// </summary>
    public static double getFractionOfRootsBetweenXandYcmForCropTypeAndDays(double x_cm, double y_cm, double daysSinceSeeding, Crop.CropTypes cropType)
    {
        double rootDepth_cm = RootDepth_cm(daysSinceSeeding, cropType);
        return FractionOfRootsAbove(Math.Min(y_cm, rootDepth_cm), cropType) - FractionOfRootsAbove(Math.Min(x_cm, rootDepth_cm), cropType);
    }

    private static double FractionOfRootsAbove(double depth_cm, Crop.CropTypes cropType)
    {
        if (depth_cm <= 0)
            return 0;
        return 1 / (1 + Math.Pow(depth_cm / RootDistribution.get_d50(cropType), RootDistribution.get_c(cropType)));
    }
}
