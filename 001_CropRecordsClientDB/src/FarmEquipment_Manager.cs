/*
 * Finds the farm equipment link for a farm by querying farmequipment on farmid, then loads the
 * match through the FarmEquipment constructor.
 */
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class FarmEquipment_Manager
    {
        /// <summary>
        /// Returns null when the farm has no rows. With several rows only the first one returned is
        /// used, and the query has no ORDER BY, so which row that is can vary.
        /// </summary>
        public static FarmEquipment GetFarmEquipment(DBInfo dbinfo, Guid FarmID)
        {
            FarmEquipment ret = null;

            var sqlstr = "SELECT farmequipmentid FROM farmequipment WHERE farmid=@farmid";
            using (var con = new SQLiteConnection(dbinfo.ConnectionString))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(sqlstr, con))
                {
                    cmd.Parameters.AddWithValue("@farmid", FarmID);
                    using (var dt = new System.Data.DataTable())
                    {
                        using (var da = new SQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                var row = dt.Rows[0];
                                var FarmEquipmentID = (Guid)row["farmequipmentid"];
                                // The constructor opens a second connection while this one is
                                // still open.
                                ret = new FarmEquipment(dbinfo, FarmEquipmentID);
                            }
                        }
                    }
                }
                con.Close();
            }
            return ret;
        }
    }
}
