using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// GetByCompanyIdAsync returns every address of one company, which can be an empty sequence.
    /// </summary>
    public interface ICompanyAddressAsyncRepository : IAsyncRepository<ICompanyAddressProperties> {
        /// <summary>
        /// Get the company address details for the passed in companyId
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="ct"></param>
        /// <returns>
        /// Return an array of the company address.
        /// </returns>
        Task<IEnumerable<ICompanyAddressProperties>> GetByCompanyIdAsync(Guid companyId, CancellationToken ct = default);
    }
}
