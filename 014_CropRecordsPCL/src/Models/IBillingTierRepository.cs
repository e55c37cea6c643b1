/*
 * Async repository for billing tiers that adds a lookup by company ID, with an optional
 * cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IBillingTierRepository : IAsyncRepository<IBillingTierProperties>
    {
        public Task<IEnumerable<IBillingTierProperties>> GetByCompanyId(Guid companyId, CancellationToken? token = null);
    }
}
