/*
 * State for a sample whose lab prep was undone. Its reason is fixed at "Unprepped" and has no
 * setter.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabUnpreppedSampleState : ISoilSampleState, IWithReason
{
    public string Name => "Lab Unprepped";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }

    public string Reason { get; } = "Unprepped";
}
