/*
 * Asks the server to add file sync topics for one company. The extension method puts the company
 * ID in a request DTO, sends it through SimpleServerRequest, and returns the result DTO, or null
 * when the request is unsuccessful.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class AddFileSyncTopicsForCompanyRequest
{
    public static async Task<AddFileSyncTopicsForCompanyResultDTO?> AddFileSyncTopicsForCompany(this MELLAREXServerConnection serverConnection, Guid companyID)
    {
        var req = new AddFileSyncTopicsForCompanyRequestDTO()
        {
            CompanyID = companyID
        };

        var ret = await serverConnection.SimpleServerRequest<AddFileSyncTopicsForCompanyRequestDTO, AddFileSyncTopicsForCompanyResultDTO>(req).ConfigureAwait(false);

        // A non-null return can still carry Errors or an ErrorMessage in the DTO, which this
        // method does not inspect.
        if (!ret.Success)
        {
            return null;
        }

        return ret.Result;
    }
}

public class AddFileSyncTopicsForCompanyRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

public class AddFileSyncTopicsForCompanyResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = "";
}
