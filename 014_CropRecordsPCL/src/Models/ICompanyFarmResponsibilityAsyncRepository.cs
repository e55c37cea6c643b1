using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmResponsibilityAsyncRepository : IAsyncRepository<ICompanyFarmResponsibilitiesProperties> {
        /// <summary>
        /// Get the company farm responsibility entries for the passed in companyId
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="ct"></param>
        /// <returns>
        /// Return an array of the company farm responsibilities.
        /// </returns>
        Task<IEnumerable<ICompanyFarmResponsibilitiesProperties>> GetByCompanyIdAsync(Guid companyId, CancellationToken ct = default);
    }
}
