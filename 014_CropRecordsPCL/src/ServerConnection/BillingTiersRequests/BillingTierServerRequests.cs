/*
 * Fetches lists of billing tiers through the server connection. The partner form asks with
 * Guid.Empty as the company id, and the farm form asks with a grower company id.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.BillingTiersRequests;

public static class BillingTierServerRequests
{
    public static async Task<List<CropRecordsPCL.Models.BillingTierDto>?> FetchPartnerBillingTiers(this MELLAREXServerConnection sr)
    {
        var dto = new BillingTiers_FetchByCompany_RequestDTO
        {
            CompanyId = Guid.Empty
        };
        var result = await sr.SimpleServerRequest<BillingTiers_FetchByCompany_RequestDTO, BillingTiers_FetchByCompany_ResultDTO>(dto, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);
        if (!result.Success)
            return null;
        // Null means the request failed. A successful reply with no Result or no BillingTiers
        // gives an empty list instead, so callers can tell a failure from having no tiers.
        return result.Result?.BillingTiers ?? new List<CropRecordsPCL.Models.BillingTierDto>();
    }

    public static async Task<List<CropRecordsPCL.Models.BillingTierDto>?> FetchFarmBillingTiers(this MELLAREXServerConnection sr, Guid growerCompanyId)
    {
        var dto = new BillingTiers_FetchByCompany_RequestDTO
        {
            CompanyId = growerCompanyId
        };
        var result = await sr.SimpleServerRequest<BillingTiers_FetchByCompany_RequestDTO, BillingTiers_FetchByCompany_ResultDTO>(dto, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);
        if (!result.Success)
            return null;
        // Follows the same rule as the partner fetch: null only on failure, and an empty list when
        // nothing came back.
        return result.Result?.BillingTiers ?? new List<CropRecordsPCL.Models.BillingTierDto>();
    }
}
