/*
 * Fetches sampling access and farm data for the affiliates of one company. The given ID goes into
 * the request DTO, SimpleServerRequest returns a wrapper, and the method yields the wrapper's
 * Result, or null when the wrapper's Success is false. This code does not inspect the result DTO's
 * own Success, Errors and ErrorMessage, so a non-null value can still report a server-side error.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyAffiliatesSamplingAccessAndFarmsRequest
{
    public static async Task<GetCompanyAffiliatesSamplingAccessAndFarmsResultDTO> GetCompanyAffiliatesSamplingAccessAndFarms(this MELLAREXServerConnection serverConnection, Guid companyID)
    {
        var request = new GetCompanyAffiliatesSamplingAccessAndFarmsRequestDTO
        {
            CompanyID = companyID
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyAffiliatesSamplingAccessAndFarmsRequestDTO, GetCompanyAffiliatesSamplingAccessAndFarmsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyAffiliatesSamplingAccessAndFarmsRequestDTO
{
    public Guid CompanyID { get; set; }
}

public class GetCompanyAffiliatesSamplingAccessAndFarmsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = "";

    public List<CompanyFarmSamplingAccessDto> FarmsSamplingAccess { get; set; } = new List<CompanyFarmSamplingAccessDto>();

    /// <summary>
    /// Keyed by Guid, so each company appears at most once; it starts empty rather than null.
    /// </summary>
    public Dictionary<Guid, string> CompanyAffiliates { get; set; } = new Dictionary<Guid, string>();

    // Farms for each affiliate company (CompanyID -> List of Farms)
    public Dictionary<Guid, List<FarmDto>> AffiliateFarms { get; set; } = new Dictionary<Guid, List<FarmDto>>();
}
