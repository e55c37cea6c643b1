/*
 * Extends the generic async repository for farm contact roles with two lookups, one by farm
 * contact ID and one by farm ID, each cancellable through an optional token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace CropRecordsPCL.Models;

public interface IFarmContactRoleAsyncRepository : IAsyncRepository<IFarmContactRoleProperties>
{
    Task<IEnumerable<IFarmContactRoleProperties>> GetByFarmContactIdAsync(Guid farmContactId,
        CancellationToken ct = default);

    Task<IEnumerable<IFarmContactRoleProperties>> GetByFarmIdAsync(Guid farmId, CancellationToken ct = default);
}
