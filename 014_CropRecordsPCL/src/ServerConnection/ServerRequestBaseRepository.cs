/*
 * Base class for repositories: it keeps one server connection and offers a helper that sends a
 * typed request through it.
 */
using CropRecordsPCL.Sync;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class ServerRequestBaseRepository
    {
        protected readonly MELLAREXServerConnection _serverConnection;

        public ServerRequestBaseRepository(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// Returns the full SRServerRequestResult, unlike the extension methods, so subclasses
        /// handle failure themselves instead of getting null.
        /// </summary>
        protected async Task<SRServerRequestResult<ResultType>> SendRequestToServer<RequestType, ResultType>(RequestType request)
        {
            return await _serverConnection.SimpleServerRequest<RequestType, ResultType>(request).ConfigureAwait(false);
        }
    }
}
