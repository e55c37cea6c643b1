/*
 * Sends one farm sampling access record, which links a sampling company, an owning company and a
 * farm under an active flag. The extension method copies its five arguments into a request DTO and
 * sends it through SimpleServerRequest with no cancellation. It returns the server's result DTO,
 * or null when the wrapper reports no success.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection;

public static class CompanyFarmSamplingAccessSetRequest
{
    public static async System.Threading.Tasks.Task<CompanyFarmSamplingAccessSetResultDTO> CompanyFarmSamplingAccessSet(
        this MELLAREXServerConnection serverConnection,
        Guid companyFarmSamplingAccessId,
        Guid samplingCompanyId,
        Guid ownedByCompanyId,
        Guid farmId,
        bool active
    )
    {
        var request = new CompanyFarmSamplingAccessSetRequestDTO()
        {
            CompanyFarmSamplingAccessID = companyFarmSamplingAccessId,
            SamplingCompanyID = samplingCompanyId,
            OwnedByCompanyID = ownedByCompanyId,
            FarmID = farmId,
            Active = active
        };

        var result = await serverConnection.SimpleServerRequest<CompanyFarmSamplingAccessSetRequestDTO, CompanyFarmSamplingAccessSetResultDTO>( request, System.Threading.CancellationToken.None ).ConfigureAwait( false );
        // Only the wrapper's flag decides null. The returned DTO still has its own Errors, Success
        // and Message, which the caller must check.
        if( !result.Success )
            return null;

        return result.Result;
    }
}

public class CompanyFarmSamplingAccessSetRequestDTO
{
    public Guid CompanyFarmSamplingAccessID { get; set; } = Guid.Empty;
    public Guid SamplingCompanyID { get; set; } = Guid.Empty;
    public Guid OwnedByCompanyID { get; set; } = Guid.Empty;
    public Guid FarmID { get; set; } = Guid.Empty;
    /// <summary>
    /// Has no initializer, so it defaults to false. The extension method always sets it from its
    /// argument.
    /// </summary>
    public bool Active { get; set; }
}

public class CompanyFarmSamplingAccessSetResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;
    public string Message { get; set; } = string.Empty;
    public Guid CompanyId { get; set; } = Guid.Empty;
    /// <summary>
    /// Holds a single record, not a collection, and starts as a new empty instance rather than
    /// null.
    /// </summary>
    public CompanyFarmSamplingAccessDto CompanyFarmSamplingAccessDtos { get; set; } = new CompanyFarmSamplingAccessDto();
}
