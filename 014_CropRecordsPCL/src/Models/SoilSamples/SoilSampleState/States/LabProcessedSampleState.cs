/*
 * Final lab state. The edits model sets it once the imported machines equal the package's required
 * machines.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabProcessedSampleState : ISoilSampleState
{
    public string Name => "Lab Processed";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }
}
