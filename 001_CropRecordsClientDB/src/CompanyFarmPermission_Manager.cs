/*
 * Grants write access to a company farm permission row based only on the role flags stored on that
 * row.
 */
using System;

namespace CropRecordsClientDB
{
    public static class CompanyFarmPermission_Manager
    {
        #region User Access

        public static bool UserHasWriteAccess(this CompanyFarmPermission companyfarmpermission, Guid UserID)
        {
            bool access = false;
            // Either role is enough, and a row with neither flag set yields false.
            if (companyfarmpermission.IsConsultant || companyfarmpermission.IsFarmer)
            {
                access = true;
            }
            return access;
        }

        #endregion
    }


}
