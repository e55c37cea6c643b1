/*
 * Placeholder state named "No Operation". Its sample and user IDs default to Guid.Empty.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class NoOpSampleState : ISoilSampleState
{
    public string Name => "No Operation";
    public Guid SoilSampleId { get; set; } = Guid.Empty;
    public Guid StateChangerUserId { get; set; } = Guid.Empty;
}
