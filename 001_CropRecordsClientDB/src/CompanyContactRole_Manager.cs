/*
 * Returns the IDs of the company–contact role rows that belong to one company and are not marked
 * deleted, reading them with a single parameterized query on the company's own connection string
 * and timing logger.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    public class CompanyContactRole_Manager
    {
        /// <summary>
        /// Grab a list of all the companycontactrole IDs that are associated with a given company
        /// </summary>
        /// <param name="company"></param>
        /// <returns></returns>
        public List<Guid> GetCompanyContactRoleIds(Company company)
        {
            List<Guid> lsCompanyContactRoles = new List<Guid>();
            // Opens a new connection that the using block disposes; this query does not take the
            // DatabaseLocker lock that the row class uses.
            using(SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                // Rows count only when their deleted column equals false and their companyid
                // matches, so soft-deleted roles are left out; the order of the returned IDs is
                // not set by this query.
                using(SQLiteCommand cmd = new SQLiteCommand(@"
                                SELECT 
                                companycontactroleid 
                                FROM companycontactroles 
                                WHERE deleted = false 
                                AND companyid=@companyid", conn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, company.TimingLogger))
                    {
                        da.Fill(dt);
                        // If no rows match, the result is an empty list, not null.
                        if(dt != null)
                        {
                            foreach(object ob in dt.Rows)
                            {
                                DataRow dr = (DataRow)ob;
                                // The value goes through ToString and Guid.Parse, so a stored
                                // value that does not parse as a Guid throws a FormatException.
                                Guid companyContactRoleId = Guid.Parse(dr["companycontactroleid"].ToString());
                                lsCompanyContactRoles.Add(companyContactRoleId);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return lsCompanyContactRoles;
        }
    }
}
