/*
 * Finds the live role row for a contact within a company in the user database and returns it as a
 * CompanyContactRole built from that row's id.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB.Models
{
    [SRDISingletonAsInterfaces]
    public partial class CompanyContactRoleRepository_Desktop :ICompanyContactRoleRepository
    {
        /// <summary>
        /// Supplies UserDBInfo, which is read again on every lookup.
        /// </summary>
        CRDataContext _dataContext;

        public CompanyContactRoleRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// The live role of the contact in the company, or null when there is none.
        /// </summary>
        public ICompanyContactRoleProperties GetFromContactAndCompany(Guid contactID, Guid companyID)
        {
            DBInfo dbinfo = _dataContext.UserDBInfo;
            using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                // Rows with deleted set are skipped. If several live rows share the pair, LIMIT 1
                // without ORDER BY returns whichever one SQLite reaches first.
                using (var cmd = new SQLiteCommand("SELECT companycontactroleid FROM companycontactroles WHERE contactid=@contactid AND companyid=@companyid AND deleted=0 LIMIT 1", conn))
                {
                    cmd.Parameters.AddWithValue("@contactid", contactID);
                    cmd.Parameters.AddWithValue("@companyid", companyID);
                    object id = cmd.ExecuteScalar();
                    // ExecuteScalar yields null when nothing matches, and the type test fails for
                    // null or for any non-Guid value, so both cases return null.
                    return id is Guid companyContactRoleID ? new CompanyContactRole(dbinfo, companyContactRoleID) : null;
                }
            }
        }
    }
}
