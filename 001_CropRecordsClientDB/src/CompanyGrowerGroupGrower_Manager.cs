
namespace CropRecordsClientDB
{
    public static class CompanyGrowerGroupGrower_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanyGrowerGroupGrower companygrowergroupgrower, Contact contact)
        {
            // Access is decided by Company_Manager for the Company built from this row's DBInfo.
            return Company_Manager.UserHasWriteAccess(new Company(companygrowergroupgrower.DBInfo, companygrowergroupgrower.CompanyGrowerGroupID), contact);
        }

        #endregion
    }
}
