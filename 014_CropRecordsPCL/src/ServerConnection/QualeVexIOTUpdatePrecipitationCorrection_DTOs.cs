/*
 * Defines the update request, which wraps one correction DTO created empty by default, and a
 * result that carries only a Success flag and error text.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTUpdatePrecipitationCorrectionRequestDTO
    {
        public QualeVexIOTPrecipitationCorrectionDto Data { get; set; } = new QualeVexIOTPrecipitationCorrectionDto();
    }

    public class QualeVexIOTUpdatePrecipitationCorrectionResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
