/*
 * State for a sample placed in a lab batch. It records the batch ID, empty by default, and the
 * sample's number within that batch.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabBatchedSampleState : ISoilSampleState
{
    public string Name => "Lab Batched";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }

    public string BatchId { get; set; } = string.Empty;
    public int BatchSampleNumber { get; set; }
}
