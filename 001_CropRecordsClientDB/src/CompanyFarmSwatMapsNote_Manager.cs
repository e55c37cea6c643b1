/*
 * Extension method on Company that finds the non-deleted note for one farm and season and returns
 * it loaded, or null when none matches. It queries only for the key, then passes that key to the
 * CompanyFarmSwatMapsNote constructor, so the loading logic lives in one place. Unlike the row
 * class, it takes no DatabaseLocker lock.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;


namespace CropRecordsClientDB
{
    /// <summary>
    /// Manages the collection of Swatmapsnote objects
    /// </summary>
    public static class CompanyFarmSwatMapsNote_Manager
    {
        /// <summary>
        /// Get the swat maps note for the company, farm and season, or null if there is none
        /// </summary>
        public static CompanyFarmSwatMapsNote GetCompanyFarmSwatMapsNotes(this Company company, Farm_Desktop farm, String season)
        {
            CompanyFarmSwatMapsNote companyswatnote = null;

            Guid swatid = Guid.Empty;

            // deleted = 0 leaves out soft-deleted notes. If several rows match, only the first
            // row's ID is used.
            string sql = "SELECT companyfarmswatmapsnoteid FROM companyfarmswatmapsnotes WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season ";


            using (SQLiteConnection cn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, cn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    // farm is dereferenced here, so a null farm throws NullReferenceException.
                    command.Parameters.AddWithValue("@farmid", farm.FarmID);
                    command.Parameters.AddWithValue("@season", season);

                    using (DataTable t = new DataTable())
                    using (SRSQLiteDataAdapter table = new SRSQLiteDataAdapter(command, company.TimingLogger))
                    {
                        table.Fill(t);

                        if (t != null && t.Rows.Count > 0)
                        {
                            // The direct cast needs the column value to be a boxed Guid; any other
                            // stored type throws InvalidCastException.
                            swatid = (Guid)t.Rows[0]["companyfarmswatmapsnoteid"];
                        }
                    }
                }
                cn.Close();
            }

            // If the row disappears before the constructor's Load runs, the returned object keeps
            // the ID but has blank fields.
            if (swatid != Guid.Empty)
            {
                companyswatnote = new CompanyFarmSwatMapsNote(company.DBInfo, swatid);
            }


            return companyswatnote;
        }
    }
}
