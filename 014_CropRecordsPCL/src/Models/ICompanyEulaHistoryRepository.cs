/*
 * Saves and reads company EULA acceptance history and checks a company's admin agreements.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
    public interface ICompanyEulaHistoryRepository
    {
        /// <summary>
        /// The acceptance time is passed as ticks in a long, not as a DateTime.
        /// </summary>
        Task SaveAsync(Guid userEulaHistoryId,
                       Guid companyId,
                       string eulaVersion,
                       long acceptedDateTicks);

        Task<IEnumerable<CompanyEulaHistory>> GetAllAsync();

        Task<CompanyEulaInformation> GetCompanyEulaInformationAsync(Guid companyId);

        Task<CompanyAdminAgreementsCheckResultDTO> CheckCompanyAdminAgreements(Guid companyId);
    }
}
