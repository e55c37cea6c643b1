/*
 * Reports a status for one server file instance. The instance ID and a caller-chosen status string
 * go into a request DTO sent through SimpleServerRequest, and the result DTO is returned, or null
 * if the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class ConfirmFileSyncUploadsRequest
{
    public static async Task<ConfirmFileSyncUploadsResultDTO?> ConfirmFileSyncUploads(this MELLAREXServerConnection serverConnection, Guid fileSyncServerFileInstanceID, string status)
    {
        var req = new ConfirmFileSyncUploadsRequestDTO()
        {
            FileSyncServerFileInstanceID = fileSyncServerFileInstanceID,
            Status = status
        };

        var ret = await serverConnection.SimpleServerRequest<ConfirmFileSyncUploadsRequestDTO, ConfirmFileSyncUploadsResultDTO>(req).ConfigureAwait(false);

        // Null covers only an unsuccessful wrapper. A returned DTO may still report Errors or an
        // ErrorMessage.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class ConfirmFileSyncUploadsRequestDTO
{
    public Guid FileSyncServerFileInstanceID { get; set; } = Guid.Empty;
    /// <summary>
    /// Passed through unchanged; no check limits which status strings are sent.
    /// </summary>
    public string Status { get; set; } = "";
}

public class ConfirmFileSyncUploadsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    /// <summary>
    /// The result carries an instance ID of its own, and the method does not compare it with the ID
    /// that was sent.
    /// </summary>
    public Guid FileSyncServerFileInstanceID { get; set; } = Guid.Empty;
    public string ErrorMessage { get; set; } = "";
}
