/*
 * Defines the billing tier assignment record and its async repository. Each record links a company
 * to a billing tier under a billing company for a span of time. The span's bounds are stored as
 * ticks, and lookups take a DateTime to pick the assignment in force at that time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
    public interface ICompanyBillingTierProperties
    {
        Guid CompanyBillingTierId { get; set; }
        Guid BillingCompanyId { get; set; }
        Guid CompanyId { get; set; }
        Guid BillingTierId { get; set; }
        /// <summary>
        /// The two bounds of the active span are tick counts held in longs.
        /// </summary>
        long ActiveFromTicks { get; set; }
        long ActiveToTicks { get; set; }
    }

    public interface ICompanyBillingTierRepository : IAsyncRepository<ICompanyBillingTierProperties>
    {
        /// <summary>
        /// Looks up one assignment by company, billing company and point in time. The token is
        /// nullable and optional.
        /// </summary>
        Task<ICompanyBillingTierProperties> GetByCompanyId(
            Guid companyId,
            Guid billingCompanyId,
            DateTime at,
            CancellationToken? token = default
        );

        /// <summary>
        /// Same key as the single lookup, but the result also carries the billing tier itself.
        /// </summary>
        Task<CompanyBillingTierWithBillingTierDto> CompanyBillingTierWithBillingTier(
            Guid companyId,
            Guid billingCompanyId,
            DateTime at,
            CancellationToken? token = default);

        /// <summary>
        /// Batch form of the previous call. It takes a list of company IDs that share one billing
        /// company and one point in time.
        /// </summary>
        Task<IEnumerable<CompanyBillingTierWithBillingTierDto>> CompanyBillingTiersWithBillingTiers(
            List<Guid> companyIds,
            Guid billingCompanyId,
            DateTime at,
            CancellationToken? token = default);
    }
}
