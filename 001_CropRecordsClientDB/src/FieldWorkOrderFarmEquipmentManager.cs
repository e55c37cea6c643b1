/*
 * Finds the fieldworkorderfarmequipment row linked to one farm equipment ID. When such a row
 * exists, it builds a FieldWorkOrderFarmEquipment from that row's own ID; otherwise it returns
 * null. Each call opens and closes its own SQLite connection.
 */
namespace CropRecordsClientDB
{
	using System;
	using System.Data;
	using System.Data.SQLite;

    public static class FieldWorkOrderFarmEquipmentManager
	{
        public static FieldWorkOrderFarmEquipment GetFieldWorkOrderFarmEquipment(DBInfo dbinfo, Guid FarmEquipmentID)
        {
            FieldWorkOrderFarmEquipment ret = null;
            // Only the key column is selected. The rest of the record is left to the
            // FieldWorkOrderFarmEquipment constructor, which receives just this ID.
            var q = @"SELECT fieldworkorderfarmequipmentid FROM fieldworkorderfarmequipment WHERE farmequipmentid=@farmequipmentid";
            using (SQLiteConnection conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(q, conn))
                {
                    cmd.Parameters.AddWithValue("@farmequipmentid", FarmEquipmentID);
                    using (var dt = new DataTable())
                    {
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // If several rows share the equipment ID, only the first row
                                // returned is used, and with no ORDER BY that row isn't fixed. The
                                // Guid cast throws InvalidCastException if the column comes back
                                // as another type, and this method does not catch it.
                                Guid id = (Guid)dt.Rows[0]["fieldworkorderfarmequipmentid"];
                                ret = new FieldWorkOrderFarmEquipment(dbinfo, id);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return ret;
        }
    }
}
