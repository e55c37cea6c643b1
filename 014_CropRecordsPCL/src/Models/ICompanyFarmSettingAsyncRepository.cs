/*
 * Async repository for company farm settings. It adds a lookup by farm ID that returns a single
 * result, and the token defaults to none.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Company.CompanyFarmSettings;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmSettingAsyncRepository : IAsyncRepository<ICompanyFarmSettingProperties> {
        Task<ICompanyFarmSettingProperties> GetByFarmIdAsync(Guid farmId, CancellationToken ct = default);
    }
}
