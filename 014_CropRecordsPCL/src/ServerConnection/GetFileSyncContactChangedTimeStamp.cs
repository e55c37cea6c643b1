/*
 * Asks the server for the changed timestamp of one contact. The contact ID goes into a request
 * DTO, which SimpleServerRequest sends with the caller's cancellation token. The result DTO is
 * returned, or null when the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetFileSyncContactChangedTimeStampRequest
    {
        public static async Task<GetFileSyncContactChangedTimeStampResultDTO?> GetFileSyncContactChangedTimeStamp(this MELLAREXServerConnection serverConnection, Guid contactID, CancellationToken cancellationToken)
        {
            var req = new GetFileSyncContactChangedTimeStampRequestDTO()
            {
                ContactID = contactID
            };

            var ret = await serverConnection.SimpleServerRequest<GetFileSyncContactChangedTimeStampRequestDTO, GetFileSyncContactChangedTimeStampResultDTO>(req, cancellationToken).ConfigureAwait(false);

            // Only the wrapper's Success decides the null return. The DTO's own Success, Errors
            // and ErrorMessage are the caller's to check.
            if (!ret.Success)
            {
                return null;
            }

            return ret.Result;
        }
    }

    public class GetFileSyncContactChangedTimeStampRequestDTO
    {
        public Guid ContactID { get; set; } = Guid.Empty;
    }

    public class GetFileSyncContactChangedTimeStampResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Has no initializer, so it reads 0 unless the result sets it.
        /// </summary>
        public long TimeStampTicks { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
