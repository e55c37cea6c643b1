/*
 * Finds a controller by its type ID and returns it as a fully loaded EquipmentMachineController.
 * The first query reads only the matching row's ID. That ID goes to the loading constructor, which
 * opens a second connection to read the full row while this one is still open.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class EquipmentMachineControllerManager
    {
        /// <summary>
        /// Returns null when nothing matches, and only the first match when several rows do. The
        /// query filters on the machinecontrollertypeid column.
        /// </summary>
        public static EquipmentMachineController GetEquipmentMachineController(DBInfo dbinfo, Guid MachineControllerID)
        {
            EquipmentMachineController equipmentmachinecontroller = null;

            String sql = "SELECT equipmentmachinecontrollerid FROM equipmentmachinecontrollers WHERE machinecontrollertypeid=@machinecontrollerid";

            using (SQLiteConnection cn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@machinecontrollerid", MachineControllerID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                        {
                            da.Fill(dt);

                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                // The column is cast straight to Guid. The loading constructor
                                // then re-reads the row by this ID, so the returned object
                                // reflects the second query.
                                Guid EquipmentMachineControllerID = (Guid)dt.Rows[0]["equipmentmachinecontrollerid"];
                                equipmentmachinecontroller = new EquipmentMachineController(dbinfo, EquipmentMachineControllerID);
                            }
                        }
                    }
                }
                cn.Close();
            }

            return equipmentmachinecontroller;

        }

    }
}
