/*
 * Fetches per-farm data for one grower of one company in one season. The three inputs go into the
 * request DTO, SimpleServerRequest carries it, and the method returns the result, or null when the
 * call's Success is false.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyGrowerNewMapsAndSamplingInvoiceRequest
{
    public static async Task<GetCompanyGrowerNewMapsAndSamplingInvoiceResultDTO> GetCompanyGrowerNewMapsAndSamplingInvoice(this MELLAREXServerConnection serverConnection, Guid companyID, Guid growerID, string season)
    {
        var request = new GetCompanyGrowerNewMapsAndSamplingInvoiceRequestDTO
        {
            CompanyID = companyID,
            GrowerID = growerID,
            Season = season,
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyGrowerNewMapsAndSamplingInvoiceRequestDTO, GetCompanyGrowerNewMapsAndSamplingInvoiceResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyGrowerNewMapsAndSamplingInvoiceRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public Guid GrowerID { get; set; } = Guid.Empty;
    /// <summary>
    /// Defaults to an empty string, but GetCompanyGrowerNewMapsAndSamplingInvoice always overwrites
    /// it with its season argument, a null one included.
    /// </summary>
    public string Season { get; set; } = "";
}

public class GetCompanyGrowerNewMapsAndSamplingInvoiceResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// Starts empty, and the request method does not check the Errors flag beside it.
    /// </summary>
    public List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyGrowerNewMapsAndSamplingInvoiceResult_Farm_V1>();
}
