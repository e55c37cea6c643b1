
/*
 * Decides write access to a company default map builder by building a Company from its DBInfo and
 * CompanyID and asking Company_Manager.
 */
namespace CropRecordsClientDB
{
    public static class CompanyDefaultMapBuilder_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanyDefaultMapBuilder companyDeafultMapBuilder, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(companyDeafultMapBuilder.DBInfo, companyDeafultMapBuilder.CompanyID), contact);
        }

        #endregion
    }
}
