using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Models.Company.Company;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The farms-and-fields call takes a nullable token, unlike the other repositories, which take
    /// a plain CancellationToken.
    /// </summary>
    public interface ICompanyAsyncRepository : IAsyncRepository<ICompanyProperties>
    {
        /// <summary>
        /// Returns farms tied to a company
        /// </summary>
        /// <param name="companyId"></param>
        Task<IEnumerable<IFarm>> CompanyFarmsAsync(Guid companyId);

        /// <summary>
        /// Returns company farms and fields
        /// </summary>
        /// <param name="companyId"></param>
        /// <param name="cancellationToken"></param>
        Task<CompanyFarmsAndFieldsDto> CompanyActiveFarmsAndFieldsAsync(Guid companyId, CancellationToken? cancellationToken = default);
    }
}
