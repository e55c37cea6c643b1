namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

/// <summary>
/// Reverses receipt; the reason can be replaced.
/// </summary>
public class LabUnreceivedSampleState : ISoilSampleState, IWithReason
{
    public string Name => "Lab Unreceived";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }

    /// <summary>
    /// Reason which sample is not gonna be received by lab one
    /// </summary>
    public string Reason { get; set; } = "Unreceived";
}
