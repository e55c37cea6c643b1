/*
 * Narrows the generic async repository to legend properties and adds a company query. In that
 * query, deleted defaults to false and the token defaults to none.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface ICompanyVRLegendAsyncRepository : IAsyncRepository<ICompanyVRLegendProperties>
    {
        Task<IEnumerable<ICompanyVRLegendProperties>> ForCompanyAsync(Guid companyId, Boolean deleted = false, CancellationToken cancellationToken = default);
    }
}
