/*
 * Pairs a product array, null until set, with modifications, empty by default.
 */
namespace CropRecordsPCL.Models.VariableRate.Prescriptions.Dtos;

public class PrescriptionsData_Dto
{
    public VRMRProduct[] Products { get; set; }

    public List<PrescriptionMod_Dto> Mods { get; set; } = new();
}
