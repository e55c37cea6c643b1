/*
 * State for a failed machine analysis. Its reason has no backing field and is rebuilt on every
 * read.
 */
namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class MachineAnalysisFailedSampleState : ISoilSampleState, IWithReason
{
    public string Name => "Machine Analysis Failed";

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }

    /// <summary>
    /// The value of TelveVexMachine
    /// </summary>
    public int TelveVexMachineValue { get; set; }

    public string Reason
    {
        get
        {
            // The machine value is wrapped as MachinesImported in a new SoilSampleDto. Only the
            // first name returned is used, giving "<name> analysis failed".
            var soilSampleDto = new SoilSampleDto {MachinesImported = this.TelveVexMachineValue};
            var machinesImportedNames = soilSampleDto.GetMachinesImportedNames();
            var firstMachineName = machinesImportedNames.First();
            return firstMachineName + " analysis failed";
        }
    }
}
