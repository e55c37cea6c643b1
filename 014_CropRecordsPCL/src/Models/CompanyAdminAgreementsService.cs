/*
 * Forwards the company admin agreements check to the CompanyAdminAgreementsCheckRequest given to
 * its constructor and returns that request's result unchanged.
 */
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
    [SRDISingleton]
    public class CompanyAdminAgreementsService
    {
        public CompanyAdminAgreementsService(CompanyAdminAgreementsCheckRequest companyAdminAgreementsCheckRequest)
        {
            buz = companyAdminAgreementsCheckRequest;
        }

        public async Task<CompanyAdminAgreementsCheckResultDTO> CheckForAdminAgreements()
        {
            return await buz.CheckForCompanyAdminAgreements();
        }

        /// <summary>
        /// Set once in the constructor and used by every check.
        /// </summary>
        private CompanyAdminAgreementsCheckRequest buz;
    }
}
