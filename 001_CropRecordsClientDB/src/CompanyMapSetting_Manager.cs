
/*
 * Write access to a company map setting is whatever Company_Manager decides for its owning
 * Company.
 */
namespace CropRecordsClientDB
{
    public static class CompanyMapSetting_Manager
    {
        public static bool UserHasWriteAccess(this CompanyMapSetting companyMapSetting, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(companyMapSetting.DBInfo, companyMapSetting.CompanyID), contact);
        }
    }

        
}
