/*
 * Carries one machine override for a sample: the machine's value and name, its import date, an
 * imported flag, and a reason that defaults to the manual-update constant.
 */
namespace CropRecordsPCL.Models.SoilSamples.MachineSampleState;

public class MachineSampleStateDto
{
    public int MachineValue { get; set; }

    public string MachineName { get; set; } = string.Empty;

    public DateTime? ImportDate { get; set; }

    public bool IsImported { get; set; }

    public string Reason { get; set; } = TelveVexSampleEditsModel.ManualUpdateReason;
}
