/*
 * Reads and sets billing tiers for a company through the server connection, in a partner form and
 * a farm form. The partner methods send Guid.Empty as the billing company id, while the farm
 * methods pass the billing company the caller supplies. Every call is sent with no cancellation
 * and returns null when the request fails.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.BillingTiers;

public static class CompanyBillingTierServerRequests
{
    public static async Task<CropRecordsPCL.Models.CompanyBillingTierWithBillingTierDto?> FetchPartnerBillingTier(this MELLAREXServerConnection sr, Guid companyId, long? ticks = null)
    {
        // When the caller gives no ticks, the current UTC time in ticks is sent as ReferenceTicks.
        // It is read at call time, so each call gets its own value.
        ticks ??= DateTime.UtcNow.Ticks;
        var dto = new CompanyBillingTiers_FetchForCompany_RequestDTO
        {
            CompanyId = companyId,
            BillingCompanyId = Guid.Empty,
            ReferenceTicks = ticks.Value
        };
        var result = await sr.SimpleServerRequest<CompanyBillingTiers_FetchForCompany_RequestDTO, CompanyBillingTiers_FetchForCompany_ResultDTO>(dto, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);
        if (!result.Success)
        {
            return null;
        }
        // The null-forgiving operator assumes a successful reply always has a Result; if one did
        // not, this line would throw NullReferenceException.
        return result.Result!.CompanyBillingTier;
    }

    public static async Task<CompanyBillingTiers_Create_ResultDTO?> SetPartnerBillingTier(this MELLAREXServerConnection sr, Guid companyId, Guid billingTierId)
    {
        var dto = new CompanyBillingTiers_Create_RequestDTO
        {
            CompanyId = companyId,
            BillingCompanyId = Guid.Empty,
            BillingTierId = billingTierId
        };
        var result = await sr.SimpleServerRequest<CompanyBillingTiers_Create_RequestDTO, CompanyBillingTiers_Create_ResultDTO>(dto, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);
        // Unlike the fetch methods, this returns the whole create reply rather than one field, and
        // passes a null Result through unchanged.
        return result.Success ? result.Result : null;
    }

    public static async Task<CropRecordsPCL.Models.CompanyBillingTierWithBillingTierDto?> FetchFarmBillingTier(this MELLAREXServerConnection sr, Guid companyId, Guid billingCompanyId, long? ticks = null)
    {
        // Uses the same default as FetchPartnerBillingTier: the current UTC time in ticks when the
        // caller passes none.
        ticks ??= DateTime.UtcNow.Ticks;
        var dto = new CompanyBillingTiers_FetchForCompany_RequestDTO
        {
            CompanyId = companyId,
            BillingCompanyId = billingCompanyId,
            ReferenceTicks = ticks.Value
        };
        var result = await sr.SimpleServerRequest<CompanyBillingTiers_FetchForCompany_RequestDTO, CompanyBillingTiers_FetchForCompany_ResultDTO>(dto, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);
        if (!result.Success)
        {
            return null;
        }
        return result.Result!.CompanyBillingTier;
    }

    public static async Task<CompanyBillingTiers_Create_ResultDTO?> SetFarmBillingTier(this MELLAREXServerConnection sr, Guid companyId, Guid billingCompanyId, Guid billingTierId)
    {
        var dto = new CompanyBillingTiers_Create_RequestDTO
        {
            CompanyId = companyId,
            BillingCompanyId = billingCompanyId,
            BillingTierId = billingTierId
        };
        var result = await sr.SimpleServerRequest<CompanyBillingTiers_Create_RequestDTO, CompanyBillingTiers_Create_ResultDTO>(dto, System.Threading.CancellationToken.None)
            .ConfigureAwait(false);
        return result.Success ? result.Result : null;
    }
}
