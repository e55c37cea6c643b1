/*
 * Fetches the certifications of one company: the ID is sent as CompanyOrFarmID,
 * SimpleServerRequest carries it to the server, and the typed result is returned, or null when the
 * call's Success is false.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyCertificationsRequest
{
    public static async Task<GetCompanyCertificationsResultDTO> GetCompanyCertifications(this MELLAREXServerConnection serverConnection, Guid companyID)
    {
        // The parameter is named companyID, but the request field is named for a company or a farm
        // ID, and whatever Guid is passed here is sent unchanged.
        var request = new GetCompanyCertificationsRequestDTO
        {
            CompanyOrFarmID = companyID
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyCertificationsRequestDTO, GetCompanyCertificationsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyCertificationsRequestDTO
{
    public Guid CompanyOrFarmID { get; set; } = Guid.Empty;
}

public class GetCompanyCertificationsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string CompanyName { get; set; } = string.Empty;
    public List<ServerSync_Certification_V1> CompanyCertifications { get; set; } = new List<ServerSync_Certification_V1>();
}
