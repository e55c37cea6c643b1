/*
 * Finds the live responsibility rows for a company, farm, season and responsibility, optionally
 * narrowed to one farm contact. Each method selects only the matching ids with deleted = 0. It
 * then builds a full CompanyFarmResponsibility per id through its loading constructor and keeps it
 * only if the load found a farm id. The result is a new list, which is empty when nothing matches.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
	public class CompanyFarmResponsibility_Manager
	{
        

        /// <summary>
        /// All four filters must match exactly, season and responsibility included, and company
        /// supplies both the connection string and the timing logger.
        /// </summary>
        public List<CompanyFarmResponsibility> GetResponsibilities(Company company, IFarm farm, string season, string responsibility)
        {
            List<CompanyFarmResponsibility> responsibilities = new List<CompanyFarmResponsibility>();

            var SQL = "SELECT companyfarmresponsibilityid FROM companyfarmresponsibilities WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season and responsibility=@responsibility ";

            using (SQLiteConnection cnn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(SQL, cnn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
					cmd.Parameters.AddWithValue("@season", season);
					cmd.Parameters.AddWithValue("@responsibility", responsibility);
					using (var dt = new System.Data.DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow r in dt.Rows)
                                {
                                    // The id column is cast directly to Guid, unlike Load, which
                                    // parses ids from their string form.
                                    Guid companyfarmresponsibilityid = (Guid)r["companyfarmresponsibilityid"];

                                    // Each match costs a further query on its own connection,
                                    // opened while this one is still open, and that load takes the
                                    // DatabaseLocker lock.
                                    var responsibilityitem = new CompanyFarmResponsibility(company.DBInfo, companyfarmresponsibilityid);
                                    // A load that finds no row clears FarmID to Guid.Empty, so
                                    // this test drops ids whose row could not be read back, as
                                    // well as rows stored without a farm id.
                                    if (responsibilityitem.FarmID != Guid.Empty)
                                    {
                                        responsibilities.Add(responsibilityitem);
                                    }


                                }
                            }
                        }
                    }

                }
                cnn.Close();
            }



            return responsibilities;
        }



		/// <summary>
		/// Static, unlike GetResponsibilities, and takes the concrete Farm_Desktop; it adds
		/// farmcontactid to the same filter and builds the result the same way.
		/// </summary>
		public static List<CompanyFarmResponsibility> GetResponsibilitiesForFarmContact(Company company, Farm_Desktop farm, string season, string responsibility, Guid farmContactID)
		{
			List<CompanyFarmResponsibility> responsibilities = new List<CompanyFarmResponsibility>();

			var SQL = "SELECT companyfarmresponsibilityid FROM companyfarmresponsibilities WHERE (deleted = 0) and companyid=@companyid and farmid=@farmid and season=@season and responsibility=@responsibility and farmcontactid=@farmcontactid ";

			using (SQLiteConnection cnn = new SQLiteConnection(company.DBInfo.ConnectionString))
			{
				cnn.Open();
				using (var cmd = new SQLiteCommand(SQL, cnn))
				{
					cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
					cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
					cmd.Parameters.AddWithValue("@season", season);
					cmd.Parameters.AddWithValue("@responsibility", responsibility);
					cmd.Parameters.AddWithValue("@farmcontactid", farmContactID);
					using (var dt = new System.Data.DataTable())
					{
						using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,company.TimingLogger))
						{
							da.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								foreach (System.Data.DataRow r in dt.Rows)
								{
									Guid companyfarmresponsibilityid = (Guid)r["companyfarmresponsibilityid"];

									var responsibilityitem = new CompanyFarmResponsibility(company.DBInfo, companyfarmresponsibilityid);
									if (responsibilityitem.FarmID != Guid.Empty)
									{
										responsibilities.Add(responsibilityitem);
									}
								}
							}
						}
					}

				}
				cnn.Close();
			}



			return responsibilities;
		}
	}
}
