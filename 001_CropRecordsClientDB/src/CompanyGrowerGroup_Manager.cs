
/*
 * Routes the write-access check for a company grower group to Company_Manager, using a Company
 * built from the group's DBInfo and CompanyID.
 */
namespace CropRecordsClientDB
{
    #region Public Classes

    /// <summary>
    /// Extensions and methods for the <see cref="CompanyGrowerGroup"/> table.
    /// </summary>
    public static class CompanyGrowerGroup_Manager
    { 
        #region User Access

        public static bool UserHasWriteAccess(this CompanyGrowerGroup companygrowergroup, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(companygrowergroup.DBInfo, companygrowergroup.CompanyID), contact);
        }

        #endregion
    }
    
    #endregion
}
