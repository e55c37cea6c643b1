/*
 * Fetches the farm sampling access records for one company by sending its ID. Unlike most request
 * types here, these DTOs derive from BaseRequestDTO and BaseResultDTO. The generic argument makes
 * the result's payload a sequence of CompanyFarmSamplingAccessDto, and the method returns null
 * when the wrapper reports failure.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyFarmSamplingAccessRequest
{
    public static async System.Threading.Tasks.Task<GetCompanyFarmSamplingAccessResultDTO> GetCompanyFarmSamplingAccessRecords(
        this MELLAREXServerConnection serverConnection, Guid companyId )
    {
        var request = new GetCompanyFarmSamplingAccessRequestDTO
        {
            CompanyID = companyId
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyFarmSamplingAccessRequestDTO, GetCompanyFarmSamplingAccessResultDTO>( request, System.Threading.CancellationToken.None )
            .ConfigureAwait( false );
        if( !result.Success )
            return null;

        return result.Result;
    }
}

public class GetCompanyFarmSamplingAccessRequestDTO : BaseRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
}

/// <summary>
/// Has no members of its own; its shape comes entirely from BaseResultDTO with the payload type
/// fixed above.
/// </summary>
public class GetCompanyFarmSamplingAccessResultDTO : BaseResultDTO<System.Collections.Generic.IEnumerable<CompanyFarmSamplingAccessDto>>
{
}
