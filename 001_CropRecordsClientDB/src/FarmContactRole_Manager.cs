/*
 * Adds a Farm_Desktop extension method that lists the farm's active contact roles. It first
 * collects the matching role IDs in one query. It then closes that connection and builds each
 * FarmContactRole through its loading constructor, which means one further query per role.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class FarmContactRole_Manager
    {
        /// <summary>
        /// Returns only roles that are not deleted and whose contact is not deleted and belongs to
        /// this farm. A farm with no such roles gets an empty list, not null.
        /// </summary>
        public static List<FarmContactRole> FarmContactRoles(this Farm_Desktop farm)
        {
            List<FarmContactRole> farmcontactroles = new List<FarmContactRole>();

			List<Guid> farmcontactroleids = new List<Guid>();

			string sql = "SELECT farmcontactroles.farmcontactroleid " +
                    "FROM farmcontactroles " +
                    "INNER JOIN farmcontacts ON farmcontactroles.farmcontactid = farmcontacts.farmcontactid " +
					"WHERE " + 
					"(((farmcontacts.farmid)=@farmid) AND (farmcontacts.deleted=0) and (farmcontactroles.deleted=0));";
			lock (typeof(DatabaseLocker))
			{
				using (SQLiteConnection conn = new SQLiteConnection(farm.DBInfo.ConnectionString))
				{
					conn.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
					{
						cmd.Parameters.AddWithValue("@farmid", farm.FarmID);
                        using (DataTable dt = new DataTable())
                        {

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, farm.TimingLogger))
                            {
                                da.Fill(dt);
                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in dt.Rows)
                                        {
                                            Guid farmcontactroleid = (Guid)dr["farmcontactroleid"];
                                            farmcontactroleids.Add(farmcontactroleid);
                                        }
                                    }
                                }
                            }
                        }
					}
					conn.Close();
				}
			}

			// These loads run after the first connection is closed and outside its lock, and each
			// constructor opens its own connection.
			foreach (Guid farmcontactroleid in farmcontactroleids)
			{
				FarmContactRole farmcontactrole = new FarmContactRole(farm.DBInfo, farmcontactroleid);
				farmcontactroles.Add(farmcontactrole);
			}

			return farmcontactroles;
		}
	}
}
