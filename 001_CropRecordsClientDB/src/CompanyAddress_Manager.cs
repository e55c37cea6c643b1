
/*
 * Whether a contact may edit a company address is decided entirely by the write-access check on
 * its Company.
 */
namespace CropRecordsClientDB
{
    public static class CompanyAddress_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanyAddress companyaddress, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(companyaddress.Company, contact);
        }

        #endregion
    }
}
