/*
 * Adds an extension method that lists a fertilizing unit's tank configurations. It first reads the
 * ids of the unit's fertilizingunitconfigs rows whose deleted flag is 0, sorted by description. It
 * then builds one FertilizingUnitConfig per id, each sharing the unit's DBInfo. Nothing here
 * catches exceptions, so SQL or cast errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class FertilizingUnit_Manager
    {
        /// <summary>
        /// The live tank configurations of this fertilizing unit, by description.
        /// </summary>
        public static List<FertilizingUnitConfig> FertilizingUnitConfigs(this FertilizingUnit fertilizingUnit)
        {
            List<FertilizingUnitConfig> Result = new List<FertilizingUnitConfig>();

            // deleted=0 skips soft-deleted configurations. A unit with no live rows yields an
            // empty list, not null.
            string Sql = "SELECT fertilizingunitconfigid FROM fertilizingunitconfigs WHERE (fertilizingunitid=@fertilizingunitid) and (deleted=0) ORDER BY description";
            using (SQLiteConnection conn = new SQLiteConnection(fertilizingUnit.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(Sql, conn))
                {
                    cmd.Parameters.AddWithValue("@fertilizingunitid", fertilizingUnit.FertilizingUnitID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, fertilizingUnit.TimingLogger))
                        {
                            da.Fill(dt);
                            foreach (DataRow dr in dt.Rows)
                            {
                                // The direct (Guid) cast needs the adapter to return this column
                                // as a Guid; any other stored type throws InvalidCastException.
                                // Rows are added in the query's description order.
                                Result.Add(new FertilizingUnitConfig(fertilizingUnit.DBInfo, (Guid)dr["fertilizingunitconfigid"]));
                            }
                        }
                    }
                }
                conn.Close();
            }

            return Result;
        }
    }
}
