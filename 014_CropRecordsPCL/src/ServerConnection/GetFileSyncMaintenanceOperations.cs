/*
 * Fetches pending file sync maintenance operations from the server. It sends an empty request DTO
 * through SimpleServerRequest with the caller's cancellation token and returns the result DTO,
 * whose rows each pair an operation ID and type with a JSON payload, or null when the request is
 * unsuccessful.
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

namespace CropRecordsPCL.ServerConnection;


public static class GetFileSyncMaintenanceOperationFromServer
{
    public static async Task<GetFileSyncMaintenanceOperationsResultDTO?> GetFileSyncMaintenanceOperations(this MELLAREXServerConnection serverConnection, CancellationToken cancellationToken)
    {
        var req = new GetFileSyncMaintenanceOperationsRequestDTO();

        var ret = await serverConnection.SimpleServerRequest<GetFileSyncMaintenanceOperationsRequestDTO, GetFileSyncMaintenanceOperationsResultDTO>(req, cancellationToken).ConfigureAwait(false);

        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class GetFileSyncMaintenanceOperationsRequestDTO
{
    
}

public class GetFileSyncMaintenanceOperationsResultDTO
{
    /// <summary>
    /// Starts empty, so a result with no operations still gives a non-null list to iterate.
    /// </summary>
    public List<GetFileSyncMaintenanceOperationsResultRowDTO> MaintenanceOperations { get; set; } = [];
}

public class GetFileSyncMaintenanceOperationsResultRowDTO
{
    public Guid FileSyncMaintenanceOperationID { get; set; } = Guid.Empty;
    public string MaintenanceOperationType { get; set; } = "";
    public string MaintenanceOperationJson { get; set; } = "";
    /// <summary>
    /// Defaults to the current UTC time in ticks at construction, so a row built without an
    /// explicit value carries its creation time rather than zero. One second is 10,000,000 ticks.
    /// </summary>
    public long OpTimeStamp { get; set; } = DateTime.UtcNow.Ticks;
}
