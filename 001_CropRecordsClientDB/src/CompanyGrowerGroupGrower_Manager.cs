
namespace CropRecordsClientDB
{
    public static class CompanyGrowerGroupGrower_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanyGrowerGroupGrower companygrowergroupgrower, Contact contact)
        {
            // Access is decided by Company_Manager for the Company that owns this row's grower group.
            return Company_Manager.UserHasWriteAccess(new CompanyGrowerGroup(companygrowergroupgrower.DBInfo, companygrowergroupgrower.CompanyGrowerGroupID).Company, contact);
        }

        #endregion
    }
}
