/*
 * Fetches queued IoT messages for one device serial, filtered by a
 * QualeVexIOTQueueMessageRepositorySearchParams object. The extension method copies both arguments
 * into the request DTO, awaits SimpleServerRequest and returns the list-bearing result, or null
 * when Success is false.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetIOTMessages
    {
        public static async Task<QualeVexAdminGetIOTMessagesResultDTO> GetQualeVexIOTDeviceMessages(this MELLAREXServerConnection serverConnection, string serial, QualeVexIOTQueueMessageRepositorySearchParams searchParams)
        {
            var ExecutingRequest = new QualeVexAdminGetIOTMessagesRequestDTO()
            {
                Serial = serial,
                SearchParams = searchParams
            };

            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetIOTMessagesRequestDTO, QualeVexAdminGetIOTMessagesResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetIOTMessagesRequestDTO
    {
        public string Serial { get; set; }
        /// <summary>
        /// SearchParams is a public field, not a property, and starts as a new instance; the
        /// extension method replaces it with the caller's argument, so passing null sends null
        /// rather than this default.
        /// </summary>
        public QualeVexIOTQueueMessageRepositorySearchParams SearchParams = new QualeVexIOTQueueMessageRepositorySearchParams();
    }

    public class QualeVexAdminGetIOTMessagesResultDTO
    {
        public List<QualeVexIOTQueueMessageDTO> Messages { get; set; } = new List<QualeVexIOTQueueMessageDTO>();
    }
}
