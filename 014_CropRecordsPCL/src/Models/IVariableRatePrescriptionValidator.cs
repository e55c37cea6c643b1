using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Validates a prescription from the values in the request.
    /// </summary>
    public interface IVariableRatePrescriptionValidator
    {
        Task<PrescriptionValidationResultDto> ValidateAllAsync(PrescriptionValidationRequestDto request);
    }
}
