// ReSharper disable InconsistentNaming
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState;

public enum ReportedNutrientStates
{
    /// <summary>
    /// Uninitialized is the first member, so it is zero and the enum's default value.
    /// </summary>
    Uninitialized,
    None,
    Partial,
    All
}
