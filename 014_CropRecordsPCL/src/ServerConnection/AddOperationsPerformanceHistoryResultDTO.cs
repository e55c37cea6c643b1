/*
 * Response payload for the performance-history call, holding two status flags.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AddOperationsPerformanceHistoryResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }
    }
}
