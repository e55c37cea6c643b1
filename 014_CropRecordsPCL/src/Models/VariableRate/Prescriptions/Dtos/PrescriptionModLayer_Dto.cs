/*
 * Records, for one layer number, whether a modification was applied, and can be built empty or
 * with both values.
 */
namespace CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;

public class PrescriptionModLayer_Dto
{
    public PrescriptionModLayer_Dto()
    {
    }

    public PrescriptionModLayer_Dto(
        int layerNumber,
        bool modApplied)
    {
        LayerNumber = layerNumber;
        ModApplied = modApplied;
    }
    public int LayerNumber { get; set; }
    public bool ModApplied { get; set; }
}
