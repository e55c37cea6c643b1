/*
 * Holds texture percentages, density factor and salinity for one soil; each value starts at
 * double.MinValue, so an unset property reads as that, not 0.
 */
namespace CropRecordsPCL.WaterModel;

public class SoilTextureValues
{
    public double SandPercentage { get; set; } = double.MinValue;

    public double ClayPercentage { get; set; } = double.MinValue;

    public double OrganicMatterPercentage { get; set; } = double.MinValue;

    public double GravelPercentage { get; set; } = double.MinValue;

    public double DensityFactor { get; set; } = double.MinValue;

    public double SalinityDsPerM { get; set; } = double.MinValue;
}
