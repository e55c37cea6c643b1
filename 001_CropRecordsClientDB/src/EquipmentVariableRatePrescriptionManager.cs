/*
 * Looks up rows that link equipment to variable rate prescriptions in SQLite and checks who may
 * edit them. GetEquipmentVariableRatePrescription finds the link row for a prescription ID and
 * returns it as a loaded EquipmentVariableRatePrescription, or null when there is none.
 * UserHasWriteAccess is an extension method that hands the check to the equipment named by the
 * link's EquipmentMachineControllerID.
 */
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class EquipmentVariableRatePrescriptionManager
    {
        public static EquipmentVariableRatePrescription GetEquipmentVariableRatePrescription(DBInfo dbinfo, Guid VariableRatePrescriptionID)
        {
            EquipmentVariableRatePrescription equipmentvariablerateprescription = null;

            // The query does not filter on the deleted column, so a soft-deleted link is still
            // found and returned.
            string sql = "SELECT equipmentvariablerateprescriptionid FROM equipmentvariablerateprescriptions WHERE variablerateprescriptionid=@variablerateprescriptionid";

            using (var conn = new SQLiteConnection(dbinfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@variablerateprescriptionid", VariableRatePrescriptionID);
                    using (System.Data.DataTable dt = new System.Data.DataTable())
                    {
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                            // Only the first row is used, and with no ORDER BY the row that comes
                            // first is not fixed when a prescription has several links.
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                Guid equipmentvariablerateprescriptionid = (Guid)dt.Rows[0]["equipmentvariablerateprescriptionid"];
                                equipmentvariablerateprescription = new EquipmentVariableRatePrescription(dbinfo, equipmentvariablerateprescriptionid);
                            }
                        }
                    }
                }
                conn.Close();
            }
            return equipmentvariablerateprescription;
        }

        #region Security

        public static bool UserHasWriteAccess(this EquipmentVariableRatePrescription equipmentvariablerateprescription, Guid UserID)
        {
            bool Success = false;
            // Write access to a link is exactly write access to its equipment, and the Equipment
            // is built with the link's own DBInfo.
            if (CropRecordsClientDB.Equipment_Manager.UserHasWriteAccess(new Equipment(equipmentvariablerateprescription.DBInfo, equipmentvariablerateprescription.EquipmentMachineControllerID), UserID))
            {
                Success = true;
            }
            return Success;
        }

        #endregion
    }
}
