/*
 * State for a sample that was never taken; its reason starts empty. Apply in the edits model stops
 * before any date or machine update while a sample has this state.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class NotSampledSoilSampleState : ISoilSampleState, IWithReason
{
    public string Name => "Not Sampled";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }
    public string Reason { get; set; } = string.Empty;
}
