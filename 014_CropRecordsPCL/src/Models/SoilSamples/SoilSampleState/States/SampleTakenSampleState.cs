/*
 * State recording that a sample was taken. UpdateReceived moves a sample from this state straight
 * to Lab Received.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class SampleTakenSampleState : ISoilSampleState
{
    public string Name => "Sample Taken";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }
}
