using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmSamplingAccessAsyncRepository : IAsyncRepository<ICompanyFarmSamplingAccessProperties> {
        /// <summary>
        /// Get the company farm sampling access entries for the passed in companyId
        /// </summary>
        /// <param name="samplingCompanyId"></param>
        /// <param name="cancellationToken"></param>
        /// <returns>
        /// Return an array of the company farm sampling access .
        /// </returns>
        Task<IEnumerable<ICompanyFarmSamplingAccessProperties>>
            GetSamplingAccessForSamplingCompany(
                Guid samplingCompanyId,
                CancellationToken? cancellationToken = default);
    }
}
