/*
 * Sends work order priority rows to the server in one bulk call. The caller's list is placed in a
 * request DTO and sent through SimpleServerRequest, and the result DTO is returned, or null when
 * the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.CropRecordsServerSync.SetFieldWorkOrderPriority;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SetFieldWorkOrderPriorityBulkRequest
    {
        public static async Task<SetFieldWorkOrderPriorityBulkResultDTO?> SetFieldWorkOrderPriorityBulk(this MELLAREXServerConnection serverConnection, List<SetFieldWorkOrderPriorityBulk> unfilteredWorkOrderRows)
        {
            // The request holds the caller's list object itself rather than a copy, and no
            // filtering happens here despite the property name.
            var req = new SetFieldWorkOrderPriorityBulkRequestDTO()
            {
                UnfilteredWorkOrderRows = unfilteredWorkOrderRows
            };

            var ret = await serverConnection.SimpleServerRequest<SetFieldWorkOrderPriorityBulkRequestDTO, SetFieldWorkOrderPriorityBulkResultDTO>(req).ConfigureAwait(false);

            // Only the wrapper's Success is tested. The result's own Errors, Success and
            // ErrorMessage are left for the caller.
            if (!ret.Success)
            {
                return null;
            }

            return ret.Result;
        }

    }
    public class SetFieldWorkOrderPriorityBulkRequestDTO
    {
        public List<SetFieldWorkOrderPriorityBulk> UnfilteredWorkOrderRows { get; set; } = new List<SetFieldWorkOrderPriorityBulk>();
    }

    public class SetFieldWorkOrderPriorityBulkResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
