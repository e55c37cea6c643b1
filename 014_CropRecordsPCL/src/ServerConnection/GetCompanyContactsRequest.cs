/*
 * Fetches the contacts of one company by sending its ID through SimpleServerRequest and returning
 * the typed result, or null when the call's Success is false.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyContactsRequest
{
    public static async Task<GetCompanyContactsResultDTO> GetCompanyContacts(this MELLAREXServerConnection serverConnection, Guid companyId)
    {
        var request = new GetCompanyContactsRequestDTO
        {
            CompanyID = companyId
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyContactsRequestDTO, GetCompanyContactsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyContactsRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

/// <summary>
/// Holds only the contact list, with no error flags, so a failed call shows up only as a null
/// return from GetCompanyContacts.
/// </summary>
public class GetCompanyContactsResultDTO
{
    public List<ContactDto> Contacts { get; set; } = new List<ContactDto>();
}
