/*
 * Soil sample strategies; Standard is value 1, so the default value is OptionA.
 */
namespace CropRecordsPCL.Enums;
public enum PolygridsSoilSampleStrategy
{
    OptionA,
    Standard,
    OptionC
}
