/*
 * State recorded while one machine's data is imported for a sample. The machine name comes from
 * MachineName applied to TelveVexMachineValue; it serves directly as the tag and appears inside
 * the default reason.
 */
using static CropRecordsPCL.SwatConstants.TelveVexs.MachineTypes;

namespace CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

public class LabProcessingSampleState : ISoilSampleState, IWithReason, IWithTag
{
    public string Name => "Lab Processing";

    /// <summary>
    /// The value of TelveVexMachine
    /// </summary>
    public int TelveVexMachineValue { get; set; }

    public Guid SoilSampleId { get; set; }
    public Guid StateChangerUserId { get; set; }
    public Guid SoilTestId { get; set; }

    public string Reason
    {
        get
        {
            if (string.IsNullOrWhiteSpace(_reason))
                _reason = GetDefaultReason();
            return _reason;
        }
        // A null, empty or whitespace reason becomes "Data from <machine> machine imported". That
        // text is computed and cached at the moment of the set or the first read, so changing
        // TelveVexMachineValue afterwards leaves it unchanged.
        set => _reason = string.IsNullOrWhiteSpace(value) ? GetDefaultReason() : value;
    }


    private string Machine => MachineName(TelveVexMachineValue);

    private string _reason = string.Empty;

    private string GetDefaultReason()
    {
        return "Data from " + this.Machine + " machine imported";
    }


    public string Tag => this.Machine;
}
