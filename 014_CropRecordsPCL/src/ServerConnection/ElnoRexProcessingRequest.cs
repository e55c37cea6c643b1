/*
 * Asks the server for the ElnoRex image processing results of one field between two dates,
 * returning the reply DTO or null when the call fails. The field id and both dates go into the
 * request unchanged.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetRequestsForSelectedYearAndFieldClass
    {
        public static async Task<GetRequestsForSelectedYearAndFieldResult> GetRequestsForSelectedYearAndField(this MELLAREXServerConnection serverConnection, Guid fieldId,
            DateTime startDate, DateTime endDate)
        {
            var request = new GetRequestsForSelectedYearAndFieldRequest() { FieldId = fieldId, StartDate = startDate, EndDate = endDate };
            
            var result = await serverConnection.SimpleServerRequest<GetRequestsForSelectedYearAndFieldRequest, GetRequestsForSelectedYearAndFieldResult>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    /// <summary>
    /// The method above does not check the reply's own Success flag, so callers must read it.
    /// </summary>
    public class GetRequestsForSelectedYearAndFieldResult
    {
        public bool Success { get; set; }
        /// <summary>
        /// Has no initializer, so unlike the list properties elsewhere it stays null unless the
        /// reply fills it.
        /// </summary>
        public List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> ElnoRexImageProcessingRequests { get; set; }
    }
    public class GetRequestsForSelectedYearAndFieldRequest
    {
        public Guid FieldId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

    }
}
