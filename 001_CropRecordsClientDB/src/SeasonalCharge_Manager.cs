
/*
 * Write access to a seasonal charge is whatever Company_Manager decides for a Company built from
 * the charge's DBInfo and CompanyID.
 */
namespace CropRecordsClientDB
{
    public static class SeasonalCharge_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this SeasonalCharge seasonalCharge, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(seasonalCharge.DBInfo, seasonalCharge.CompanyID), contact);
        }

        #endregion
    }
}
