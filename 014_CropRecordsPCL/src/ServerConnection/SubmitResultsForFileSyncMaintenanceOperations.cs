/*
 * Submits results for file sync maintenance operations. The caller builds the request DTO with one
 * row per operation ID and its result text, and SimpleServerRequest sends it with the caller's
 * cancellation token. The result DTO is returned, or null when the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class SubmitResultsFoFileSyncMaintenanceOperations
    {
        /// <summary>
        /// Unlike the other calls here, this takes an already built request DTO and sends it as is.
        /// An empty MaintenanceOperationResults list is sent without any check.
        /// </summary>
        public static async Task<SubmitResultsForFileSyncMaintenanceOperationsResultDTO?> SubmitResultsForFileSyncMaintenanceOperations(this MELLAREXServerConnection serverConnection, SubmitResultsForFileSyncMaintenanceOperationsRequestDTO req, CancellationToken cancelToken)
        {
            var ret = await serverConnection.SimpleServerRequest<SubmitResultsForFileSyncMaintenanceOperationsRequestDTO, SubmitResultsForFileSyncMaintenanceOperationsResultDTO>(req, cancelToken).ConfigureAwait(false);

            if (!ret.Success)
            {
                return null;
            }

            return ret.Result;
        }
    }

    public class SubmitResultsForFileSyncMaintenanceOperationsRequestDTO
    {
        public List<SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO> MaintenanceOperationResults { get; set; } = [];
    }

    public class SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO
    {
        public Guid FileSyncMaintenanceOperationID { get; set; } = Guid.Empty;
        /// <summary>
        /// Free text passed through unchanged; no format is enforced here.
        /// </summary>
        public string OperationResults { get; set; } = "";
    }

    public class SubmitResultsForFileSyncMaintenanceOperationsResultDTO
    {
        /// <summary>
        /// The result's only field. A null return means the request failed, while a non-null result
        /// with Success false is the returned DTO's own flag.
        /// </summary>
        public bool Success { get; set; }
    }
}
