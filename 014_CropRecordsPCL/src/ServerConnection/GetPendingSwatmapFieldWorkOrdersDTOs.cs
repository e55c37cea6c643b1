/*
 * Holds the request and result shapes for fetching pending Swatmap field work orders: an offset
 * and limit go out, and work order rows come back with Errors and Success flags.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.CropRecordsServerSync.SetFieldWorkOrderPriority;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using static System.Net.WebRequestMethods;

namespace CropRecordsPCL.ServerConnection
{
    public class GetPendingSwatmapFieldWorkOrdersRequestDTO
    {
        public int StartingOffset { get; set; } = 0;
        /// <summary>
        /// Has no initializer, so it is 0 unless the caller sets it.
        /// </summary>
        public int Limit { get; set; }
    }

    public class GetPendingSwatmapFieldWorkOrdersResultDTO
    {
        public List<ServerSync_GetSwatMapFieldWorkOrders_Row_V1> WorkOrders { get; set; } = new List<ServerSync_GetSwatMapFieldWorkOrders_Row_V1>();
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
}
