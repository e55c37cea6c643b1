/*
 * Async repository for company farm permissions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmPermissionAsyncRepository : IAsyncRepository<ICompanyFarmPermissionProperties> {
        /// <summary>
        /// Returns the permissions that match both the given farm and the given company. The
        /// cancellation token is nullable and optional.
        /// </summary>
        Task<IEnumerable<ICompanyFarmPermissionProperties>> GetAllByFarmAndCompanyAsync(Guid farmId,
                                                                                Guid companyId,
                                                                                CancellationToken? cancellationToken = default);
    }
}
