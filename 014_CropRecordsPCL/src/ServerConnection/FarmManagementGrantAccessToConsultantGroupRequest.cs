/*
 * Sends a company ID and a farm ID to the server's grant-access-to-consultant-group request. It
 * returns the result DTO, or null when the request wrapper reports failure. The result echoes back
 * a farm ID and a company ID.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class FarmManagementGrantAccessToConsultantGroupRequest
{
    public static async Task<FarmManagementGrantAccessToConsultantGroupResultDTO?> FarmManagementGrantAccessToConsultantGroup(this MELLAREXServerConnection serverConnection, Guid companyID, Guid farmID)
    {
        var request = new FarmManagementGrantAccessToConsultantGroupRequestDTO()
        {
            CompanyID = companyID,
            FarmID = farmID,
        };

        var result = await serverConnection.SimpleServerRequest<FarmManagementGrantAccessToConsultantGroupRequestDTO, FarmManagementGrantAccessToConsultantGroupResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class FarmManagementGrantAccessToConsultantGroupRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public Guid FarmID { get; set; } = Guid.Empty;
}

public class FarmManagementGrantAccessToConsultantGroupResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;

    /// <summary>
    /// The echoed IDs let a caller match a response to the company and farm it asked about. They
    /// stay Guid.Empty unless the server fills them in.
    /// </summary>
    public Guid FarmID { get; set; } = Guid.Empty;
    public Guid CompanyID { get; set; } = Guid.Empty;
}
