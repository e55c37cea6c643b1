/*
 * Asks the server for the contacts that hold a given role on one farm. It returns the result DTO,
 * or null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetFarmContactRolesRequest
{
    public static async Task<GetFarmContactRolesResultDTO?> GetContactsForFarmRole(this MELLAREXServerConnection serverConnection, Guid farmID, string role)
    {
        var request = new GetFarmContactRolesRequestDTO()
        {
            FarmID = farmID,
            Role = role,
        };

        var result = await serverConnection.SimpleServerRequest<GetFarmContactRolesRequestDTO, GetFarmContactRolesResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetFarmContactRolesRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
    /// <summary>
    /// The role is sent as text exactly as given, with an empty default, and nothing here checks it
    /// against a fixed set of values.
    /// </summary>
    public string Role { get; set; } = "";
}

public class GetFarmContactRolesResultDTO
{
    public List<ContactDto> Contacts = new List<ContactDto>();
}
