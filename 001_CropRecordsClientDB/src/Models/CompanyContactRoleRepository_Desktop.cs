using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB.Models
{
    [SRDISingletonAsInterfaces]
    public partial class CompanyContactRoleRepository_Desktop :ICompanyContactRoleRepository
    {
        /// <summary>
        /// The data context is accepted for dependency injection but is not stored.
        /// </summary>
        public CompanyContactRoleRepository_Desktop(CRDataContext dataContext)
        {
        }
    }
}
