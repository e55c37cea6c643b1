/*
 * Stores a device's three stage-two surface drying counters, the values that
 * QualeVexIOTSurfaceMoistureCalculationState.Restore reads to resume a calculation. Extension
 * methods copy them between implementations of IQualeVexIOTSurfaceEstimationStateProperties.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSurfaceEstimationStateDto : IQualeVexIOTSurfaceEstimationStateProperties
{
    public Guid QualeVexIOTSurfaceEstimationStateId { get; set; }
    public string QualeVexIOTDeviceId { get; set; } = string.Empty;
    public double StageTwoDays { get; set; }
    public double StageTwoEvapAccum { get; set; }
    public double StageTwoRainAccum { get; set; }
}

public static class QualeVexIOTSurfaceEstimationStateExtensions
{
    /// <summary>
    /// Copies every property, id included, into a new DTO.
    /// </summary>
    public static QualeVexIOTSurfaceEstimationStateDto ToDto(this IQualeVexIOTSurfaceEstimationStateProperties that)
    {
        return new QualeVexIOTSurfaceEstimationStateDto
        {
            QualeVexIOTSurfaceEstimationStateId = that.QualeVexIOTSurfaceEstimationStateId,
            QualeVexIOTDeviceId = that.QualeVexIOTDeviceId,
            StageTwoDays = that.StageTwoDays,
            StageTwoEvapAccum = that.StageTwoEvapAccum,
            StageTwoRainAccum = that.StageTwoRainAccum,
        };
    }

    /// <summary>
    /// Copies the device id and the three stage-two values onto that. The id is copied only when
    /// includeId is true, so by default the target keeps its own key.
    /// </summary>
    public static void FromDto(
        this IQualeVexIOTSurfaceEstimationStateProperties that,
        IQualeVexIOTSurfaceEstimationStateProperties dto, bool includeId = false
    )
    {
        that.QualeVexIOTDeviceId = dto.QualeVexIOTDeviceId;
        that.StageTwoDays = dto.StageTwoDays;
        that.StageTwoEvapAccum = dto.StageTwoEvapAccum;
        that.StageTwoRainAccum = dto.StageTwoRainAccum;

        if (includeId)
        {
            that.QualeVexIOTSurfaceEstimationStateId = dto.QualeVexIOTSurfaceEstimationStateId;
        }
    }
}
