/*
 * Lists the air drill packer types not marked deleted, and can include obsolete ones. It first
 * reads only the IDs with one query and closes that connection. It then builds each object from
 * its ID with the AirDrillPackerType constructor that takes the database info.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class AirDrillPackerType_Manager
    {
        public static List<AirDrillPackerType> AirDrillPackerTypes(DBInfo dbinfo, bool includeObsolete)
        {
            List<AirDrillPackerType> AirDrillPackerTypeList = new List<AirDrillPackerType>();
            List<Guid> AirDrillPackerTypeIDList = new List<Guid>();

            try
            {
                string sql = "";

                // With includeObsolete false, rows with obsolete=1 are left out as well as deleted
                // ones.
                if (includeObsolete == false)
                {
                    sql = "SELECT * FROM airdrillpackertypes WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    sql = "SELECT * FROM airdrillpackertypes WHERE (deleted = 0)";
                }

				using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(dbinfo.ConnectionString))
				{
					cn.Open();

					using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sql, cn))
					{
						using (System.Data.DataTable dt = new System.Data.DataTable())
						{
							using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter da = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
							{
								da.Fill(dt);

								if (dt != null && dt.Rows.Count > 0)
								{
									// Only the IDs are collected here; the objects are created
									// after the connection is closed.
									foreach (System.Data.DataRow row in dt.Rows)
									{
										var airdrillpackertypeid = new Guid(row["airdrillpackertypeid"].ToString());
										AirDrillPackerTypeIDList.Add(airdrillpackertypeid);
									}
								}
							}
						}
					}
					cn.Close();

                    // Create objects from the ID list
					foreach (Guid id in AirDrillPackerTypeIDList)
					{
						AirDrillPackerTypeList.Add(new AirDrillPackerType(dbinfo, id));
					}
				}
			}
			catch (Exception)
			{
			}
			// Any exception is swallowed, so this returns whatever objects were built before it,
			// possibly an empty list.
			return AirDrillPackerTypeList;
        }
	}
}
