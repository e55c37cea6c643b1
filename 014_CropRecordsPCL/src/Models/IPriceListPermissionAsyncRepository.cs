/*
 * An async repository for price list permissions, queried per farm or per company. Both queries
 * take an optional token and a deleted flag that defaults to false.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface IPriceListPermissionAsyncRepository : IAsyncRepository<IPriceListPermissionProperties>
    {
        Task<IEnumerable<IPriceListPermissionProperties>> ForFarm(Guid farmId, CancellationToken? cancellationToken = null, bool deleted = false);
        Task<IEnumerable<IPriceListPermissionProperties>> ForCompany(Guid companyId, CancellationToken? cancellationToken = null, bool deleted = false);
    }
}
