/*
 * Forwards a typed request to the injected MELLAREXServerConnection and hands back its
 * SRServerRequestResult unchanged, adding no handling of its own.
 */
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace RenraTec.Services
{
    [CropRecordsPCL.SRDISingleton]
    public class ServerRequestService
    {
        private readonly MELLAREXServerConnection _serverConnection;

        public ServerRequestService(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        public async Task<SRServerRequestResult<ResultType>> SendRequestToServer<RequestType, ResultType>(
            RequestType request)
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // captured context.
            return await _serverConnection.SimpleServerRequest<RequestType, ResultType>(request).ConfigureAwait(false);
        }
    }
}
