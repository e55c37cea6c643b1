/*
 * Repository that reads request log entries for a request type and a company, farm and field id,
 * and updates the status of one entry, both through the shared server connection. Each public
 * method builds its request object, passes it to one private helper that calls the connection with
 * no cancellation, and returns the payload, or null if the call failed.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.SimpleRequestLog.GetSimpleRequestLogEntriesRequest
{
    [SRDISingletonAsInterfaces]
    public class SimpleRequestLogServerRequestRepository : ISimpleRequestLogServerRequestRepository
    {
        /// <summary>
        /// The single connection that every request in this class goes through, set once in the
        /// constructor.
        /// </summary>
        private readonly MELLAREXServerConnection _serverConnection;

        public SimpleRequestLogServerRequestRepository(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        public async Task<GetSimpleRequestLogEntriesResultDTO> GetSimpleRequestLogEntriesAsync(string requestType, Guid companyID, Guid farmID, Guid fieldID)
        {
            var request = new GetSimpleRequestLogEntriesRequestDTO
            {
                RequestType = requestType,
                CompanyID = companyID,
                FarmID = farmID,
                FieldID = fieldID
            };

            var result = await SendRequestToServer<GetSimpleRequestLogEntriesRequestDTO, GetSimpleRequestLogEntriesResultDTO>(request).ConfigureAwait(false);

            // Null signals a failed call; on success the payload is returned as it is.
            return !result.Success ? null : result.Result;
        }

        public async Task<UpdateSimpleRequestLogEntryStatusResultDTO> UpdateSimpleRequestEntryStatusAsync(Guid simpleRequestLogEntryID, string status)
        {
            var request = new UpdateSimpleRequestLogEntryStatusRequestDTO()
            {
                SimpleRequestLogEntryID = simpleRequestLogEntryID,
                Status = status
            };

            var result = await SendRequestToServer<UpdateSimpleRequestLogEntryStatusRequestDTO, UpdateSimpleRequestLogEntryStatusResultDTO>(request).ConfigureAwait(false);

            // The status update follows the same rule: null when the call failed, otherwise the
            // decoded result.
            return !result.Success ? null : result.Result;
        }

        /// <summary>
        /// Generic helper that gives both public methods one call path, always with
        /// CancellationToken.None, so callers cannot cancel these requests.
        /// </summary>
        private async Task<SRServerRequestResult<ResultType>> SendRequestToServer<RequestType, ResultType>(RequestType request)
        {
            return await _serverConnection.SimpleServerRequest<RequestType, ResultType>(request, CancellationToken.None).ConfigureAwait(false);
        }
    }
}
