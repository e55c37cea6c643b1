/*
 * State marking a sample as received by the lab. It carries only the sample and user IDs.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabReceivedSampleState : ISoilSampleState
{
    public string Name => "Lab Received";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }
}
