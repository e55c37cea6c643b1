using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB_Standard.Models
{
    public static class FarmArchiver
    {
        /// <summary>
        /// Deactivates every active permission the company has on the farm. If the company was the
        /// primary provider, that link is cleared too, so an archived company never stays primary.
        /// </summary>
        public static void ArchiveFarmForCompany(this Farm_Desktop farm, Company company, IFarmRepository farmRepository)
        {
            foreach (var perm in Farm_Manager.CompanyFarmPermissionsForCompany(farm, company))
            {
                if (perm.Active == true)
                {
                    perm.Active = false;
                    perm.Save();
                }
            }
            //If this company is the primary service provider remove that. They arent the provider anymore, the farm cant have, an archived provider
            if (farm.PrimaryServiceProviderID == company.CompanyID)
            {
                farm.PrimaryServiceProviderID = Guid.Empty;
                //Save it to db
                farmRepository.Save(farm);
            }
        }

        /// <summary>
        /// Reactivates the permissions only. A primary-provider link cleared while archiving is not
        /// restored.
        /// </summary>
        public static void UnArchiveFarmForCompany(this Farm_Desktop farm, Company company)
        {
            foreach (var perm in Farm_Manager.CompanyFarmPermissionsForCompany(farm, company))
            {
                if (perm.Active == false)
                {
                    perm.Active = true;
                    perm.Save();
                }
            }
        }


    }
}
