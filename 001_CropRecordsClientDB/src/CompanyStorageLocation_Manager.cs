/*
 * Finds a company's storage location link with one query on companyid and, if any row matches,
 * loads the full object through the CompanyStorageLocation constructor.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class CompanyStorageLocation_Manager
    {
        /// <summary>
        /// Returns null when no row has this company ID; with several matches only the first
        /// returned row is used, and without ORDER BY SQLite does not fix which one that is.
        /// </summary>
        public static CompanyStorageLocation GetCompanyStorageLocation(DBInfo dbinfo, Guid CompanyID)
        {
            CompanyStorageLocation result = null;
            // There is no condition on deleted or active, so a soft-deleted or inactive link can
            // be returned.
            String command = "SELECT companystoragelocationid FROM companystoragelocations WHERE companyid=@companyid";
            using (SQLiteConnection connection = new SQLiteConnection(dbinfo.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                {
                    cmd.Parameters.AddWithValue("@companyid", CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Guid CompanyStorageLocationID = (Guid)dt.Rows[0]["companystoragelocationid"];
                                // The constructor's Load opens its own connection while this one
                                // is still open.
                                result = new CompanyStorageLocation(dbinfo, CompanyStorageLocationID);

                            }
                        }
                    }
                }
                connection.Close();
            }
            return result;
        }
    }
}
