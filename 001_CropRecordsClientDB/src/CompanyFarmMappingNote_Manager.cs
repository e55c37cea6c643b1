/*
 * Finds the live note for a given company, farm and season and returns it as a loaded
 * CompanyFarmMappingNote, or null when none matches. It queries the company's database directly
 * for the ID, then lets the note's own constructor load the full row.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;


namespace CropRecordsClientDB
{
    [SRDISingleton]
    public class CompanyFarmMappingNote_Manager
    {
        /// <summary>
        /// Rows with deleted set are skipped, season must match exactly, and only the first
        /// matching row is used. A null company or farm throws NullReferenceException when
        /// dereferenced.
        /// </summary>
        public CompanyFarmMappingNote GetCompanyFarmMappingNotes(Company company, Farm_Desktop farm, string season)
        {
            CompanyFarmMappingNote ReturnValue = null;
            Guid companyfarmmappingnoteid = Guid.Empty;

            string sql = "SELECT companyfarmmappingnoteid FROM companyfarmmappingnotes WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season ";

            using (SQLiteConnection connection = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                connection.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    cmd.Parameters.AddWithValue("@season", season);
                    using (DataTable dt = new DataTable())
                    {
                        using (var dataAdapter = new SRSQLiteDataAdapter(cmd, company.TimingLogger))
                        {
                            dataAdapter.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // The ID column is cast straight to Guid, so the reader must
                                // return it as a Guid value.
                                companyfarmmappingnoteid = (Guid)dt.Rows[0]["companyfarmmappingnoteid"];
                            }
                        }
                    }
                }
                connection.Close();
            }

            // An empty ID here means no row matched, and the method returns null.
            if (companyfarmmappingnoteid != Guid.Empty)
            {
                ReturnValue = new CompanyFarmMappingNote(company.DBInfo, companyfarmmappingnoteid);
            }

            return ReturnValue;
        }
    }
}
