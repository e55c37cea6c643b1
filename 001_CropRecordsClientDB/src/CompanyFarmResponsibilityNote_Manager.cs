/*
 * Looks up the undeleted responsibility note for one company, farm and season and returns it fully
 * loaded, or null when nothing matches.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB

{
    public static class CompanyFarmResponsibilityNote_Manager
    {
        /// <summary>
        /// Extension method on Company; the company's DBInfo and TimingLogger supply the connection
        /// and the adapter logging.
        /// </summary>
        public static CompanyFarmResponsibilityNote GetCompanyFarmResponsibilityNotes(this Company company, IFarm farm, string season)
        {
            CompanyFarmResponsibilityNote companyfarmresponsibilitynote = null;
            Guid CompanyFarmResponsibilityNoteIDOut = Guid.Empty;

            // Only rows with deleted = 0 match.
            string sql = "SELECT companyfarmresponsibilitynoteid FROM companyfarmresponsibilitynotes WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season " +
                    "";

            using (SQLiteConnection cn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                    cmd.Parameters.AddWithValue("@season", season);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, company.TimingLogger))
                        {
                            da.Fill(dt);
                            // If several rows match, only the first one returned is used.
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                // The ID is unboxed directly to Guid, so the adapter must already
                                // return it as a Guid.
                                CompanyFarmResponsibilityNoteIDOut = (Guid)dt.Rows[0]["companyfarmresponsibilitynoteid"];
                            }
                        }
                    }
                }
                cn.Close();
            }

            if (CompanyFarmResponsibilityNoteIDOut != Guid.Empty)
            {
                // A second query, run by the constructor, loads the whole row.
                companyfarmresponsibilitynote = new CompanyFarmResponsibilityNote(company.DBInfo, CompanyFarmResponsibilityNoteIDOut);
            }

            return companyfarmresponsibilitynote;
        }
    }
}
