
/*
 * Delegates the write-access check for a company invoice to Company_Manager, using a Company built
 * from the invoice's DBInfo and CompanyID.
 */
namespace CropRecordsClientDB
{
    public static class CompanyInvoice_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanyInvoice companyInvoice, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(companyInvoice.DBInfo, companyInvoice.CompanyID), contact);
        }

        #endregion
    }
}
