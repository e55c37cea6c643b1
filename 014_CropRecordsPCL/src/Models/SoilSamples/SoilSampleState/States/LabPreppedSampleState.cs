/*
 * State marking a sample as prepped by the lab. It carries only the sample and user IDs.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabPreppedSampleState : ISoilSampleState
{
    public string Name => "Lab Prepped";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }
}
