/*
 * Extension method that asks the server for the job data list by sending an empty request, with no
 * cancellation, and returns the decoded result object.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.Geoprospectors
{
    public static class GeoprospectorsDataRequests
    {
        public static async Task<GetGeoprospectorsDataResult> GetGeoprospectorsData(this MELLAREXServerConnection serverConnection)
        {
            var request = new GetGeoprospectorsDataRequest();
            var result = await serverConnection.SimpleServerRequest<GetGeoprospectorsDataRequest, GetGeoprospectorsDataResult>(request, CancellationToken.None).ConfigureAwait(false);

            // Null marks a failed call; the result's own Success flag is a separate value reported
            // in the payload and is not checked here.
            return !result.Success ? null : result.Result;
        }
    }

    // Get Geoprospectors Data
    public class GetGeoprospectorsDataResult
    {
        public bool Success { get; set; }
        public List<GeoprospectorsDataDto> GeoprospectorsData { get; set; } = new List<GeoprospectorsDataDto>();
    }

    public class GetGeoprospectorsDataRequest
    {
    }
}
