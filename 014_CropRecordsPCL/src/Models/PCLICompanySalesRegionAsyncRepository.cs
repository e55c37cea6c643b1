using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Company.CompanySalesRegions;

namespace CropRecordsPCL.Models
{
    public interface
        ICompanySalesRegionAsyncRepository : IAsyncRepository<ICompanySalesRegionProperties>
    {
        /// <summary>
        /// Get the sales regions contacts for the passed in companyId
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="ct"></param>
        /// <returns>
        /// Return an array of the company sales regions.
        /// </returns>
        Task<IEnumerable<ICompanySalesRegionProperties>> GetByCompanyIdAsync(Guid companyId, CancellationToken ct = default);
    }
}
