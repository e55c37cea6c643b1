/*
 * Fetches the details of one export for a company, identified by both the company ID and the
 * export's own ID. The request goes through SimpleServerRequest, and the method returns the result
 * DTO, or null when the wrapper's Success is false. The DTO's own Success and Errors flags are
 * left for the caller to read.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyEldafenExportDetailsRequest
{
    public static async Task<GetCompanyEldafenExportDetailsResultDTO> GetCompanyEldafenExportDetails(this MELLAREXServerConnection serverConnection, Guid companyID, Guid companyEldafenSamplesExportID)
    {
        var request = new GetCompanyEldafenExportDetailsRequestDTO
        {
            CompanyID = companyID,
            CompanyEldafenSamplesExportID = companyEldafenSamplesExportID
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyEldafenExportDetailsRequestDTO, GetCompanyEldafenExportDetailsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyEldafenExportDetailsRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public Guid CompanyEldafenSamplesExportID { get; set; } = Guid.Empty;
}

/// <summary>
/// String fields default to empty and numbers to zero, so a field that is never assigned reads as
/// "" or 0, not null.
/// </summary>
public class GetCompanyEldafenExportDetailsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyEldafenSamplesExportID { get; set; } = Guid.Empty;
    public string ExportID { get; set; } = "";
    public int SamplingYear { get; set; }
    public long ExportDateTicks { get; set; }
    public string EldafenExportStatus { get; set; } = "";
    public string EldafenExportStatusMessage { get; set; } = "";
    /// <summary>
    /// ResultsJson and FailedItemsJson hold JSON text that this code never parses; they pass
    /// through as plain strings.
    /// </summary>
    public string ResultsJson { get; set; } = "";
    public bool Downloaded { get; set; }
    public bool Processed { get; set; }
    public string FailedItemsJson { get; set; } = "";
    public bool ActionRequired { get; set; }
    public int NumberImported { get; set; }
    public int NumberFailed { get; set; }
}
