/*
 * Asks the server to add file sync topics for one farm. The farm ID goes into a request DTO sent
 * through SimpleServerRequest, and the result DTO comes back, or null on an unsuccessful request.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class AddFileSyncTopicsForFarmRequest
{
    public static async Task<AddFileSyncTopicsForFarmResultDTO?> AddFileSyncTopicsForFarm(this MELLAREXServerConnection serverConnection, Guid farmID)
    {
        var req = new AddFileSyncTopicsForFarmRequestDTO()
        {
            FarmID = farmID
        };

        var ret = await serverConnection.SimpleServerRequest<AddFileSyncTopicsForFarmRequestDTO, AddFileSyncTopicsForFarmResultDTO>(req).ConfigureAwait(false);

        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class AddFileSyncTopicsForFarmRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
    /// <summary>
    /// The method never sets ConfigVersion, so every request it builds sends the default value 1.
    /// </summary>
    public int ConfigVersion { get; set; } = 1;
}

public class AddFileSyncTopicsForFarmResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = "";
}
