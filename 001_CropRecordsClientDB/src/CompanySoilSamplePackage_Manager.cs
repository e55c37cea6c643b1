
/*
 * Decides write access to a company soil sample package by asking Company_Manager about a Company
 * built from the package's DBInfo and CompanyID.
 */
namespace CropRecordsClientDB
{
    public static class CompanySoilSamplePackage_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanySoilSamplePackage companysoilsamplepackage, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(companysoilsamplepackage.DBInfo, companysoilsamplepackage.CompanyID), contact);
        }

        #endregion
    }
}
