/*
 * Sends one company ID through SimpleServerRequest and returns a result holding a Guid-to-Guid
 * dictionary, or null when the call's Success is false; this code does not check the result's own
 * Success and Errors.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyFarmContactsForContactsRequest
{
    public static async Task<GetCompanyFarmContactsForContactsResultDTO> GetCompanyFarmContactsForContacts(this MELLAREXServerConnection serverConnection, Guid companyId)
    {
        var request = new GetCompanyFarmContactsForContactsRequestDTO()
        {
            CompanyID = companyId
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyFarmContactsForContactsRequestDTO, GetCompanyFarmContactsForContactsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyFarmContactsForContactsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    /// <summary>
    /// A dictionary allows each key Guid only once, so one key maps to exactly one value Guid,
    /// while several keys may share the same value.
    /// </summary>
    public Dictionary<Guid, Guid> FarmContactAndContactIds { get; set; } = new Dictionary<Guid, Guid>();
    public Guid CompanyId { get; set; } = Guid.Empty;
}
