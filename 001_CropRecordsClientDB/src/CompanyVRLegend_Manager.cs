
/*
 * Write access to a company VR legend follows Company_Manager's decision for the Company named by
 * its CompanyID.
 */
namespace CropRecordsClientDB
{
    public static class CompanyVRLegend_Manager
    {
        public static bool UserHasWriteAccess(this CompanyVRLegend companyvrlegend, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(new Company(companyvrlegend.DBInfo, companyvrlegend.CompanyID), contact);
        }
    }
}
