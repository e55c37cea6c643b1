/*
 * State for a sample whose lab batch was cancelled. It carries a settable reason that starts as
 * "Cancelled by user".
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabBatchCancelledState : ISoilSampleState, IWithReason
{
    public string Name => "Lab Batch Cancelled";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }

    public string Reason { get; set; } = "Cancelled by user";
}
