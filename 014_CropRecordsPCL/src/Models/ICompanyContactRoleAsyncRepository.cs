/*
 * Async repository for company contact roles.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models {
    public interface ICompanyContactRoleAsyncRepository : IAsyncRepository<ICompanyContactRoleProperties> {
        /// <summary>
        /// Looks up the single role that links one contact to one company. The token is nullable
        /// and defaults to null, so it can be omitted.
        /// </summary>
        Task<ICompanyContactRoleProperties> GetByContactAndCompanyAsync(Guid contactId,
                                                                       Guid companyId,
                                                                       CancellationToken? cancellationToken = default);
    }
}
