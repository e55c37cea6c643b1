/*
 * Defines the precipitation correction request for one serial number and year. The result has its
 * own Success and ErrorMessage, the correction data, and two re-estimation date values stored as
 * long.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetPrecipitationCorrectionRequestDTO
    {
        public int SerialNumber { get; set; }
        public int Year { get; set; }
    }

    public class QualeVexIOTGetPrecipitationCorrectionResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public QualeVexIOTPrecipitationCorrectionDto Data { get; set; }
        public long ReestimationRequestDate { get; set; }
        public long ReestimationCompletedDate { get; set; }
    }
}
