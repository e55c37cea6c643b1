/*
 * Adds a VRCalcs extension method to VRCalcBatch that returns the batch's non-deleted VRCalc
 * objects. It first reads the matching vrcalcid values into a list and closes the connection. It
 * then builds each VRCalc through the constructor that takes an ID.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class VRCalcBatch_Manager
    {
        public static List<VRCalc> VRCalcs(this VRCalcBatch vrCalcBatch)
        {
            List<VRCalc> calcs = new List<VRCalc>();


			List<Guid> VRCalcIDs = new List<Guid>();

			// Rows flagged deleted are excluded. There is no ORDER BY, so the list follows
			// whatever order SQLite returns.
			string sql = "SELECT vrcalcid FROM vrcalcs WHERE vrcalcbatchid=@vrcalcbatchid and (deleted=0);";
			using (SQLiteConnection conn = new SQLiteConnection(vrCalcBatch.DBInfo.ConnectionString))
			{
				conn.Open();
				using (SQLiteCommand cmdCalc = new SQLiteCommand(sql, conn))
				{
					cmdCalc.Parameters.AddWithValue("@vrcalcbatchid", vrCalcBatch.VRCalcBatchID);
					using (DataTable calcTable = new DataTable())
					{
						using (SRSQLiteDataAdapter adapterCalc = new SRSQLiteDataAdapter(cmdCalc, vrCalcBatch.TimingLogger))
						{
							adapterCalc.Fill(calcTable);
							if (calcTable != null)
							{
								if (calcTable.Rows.Count > 0)
								{
									foreach (DataRow kRow in calcTable.Rows)
									{
										Guid VRCalcID = (Guid)kRow["vrcalcid"];
										VRCalcIDs.Add(VRCalcID);
									}
								}
							}
						}
					}
				}
				conn.Close();
			}

			// The objects are built only after the connection is closed, and a batch with no
			// calculations returns an empty list.
			foreach (Guid VRCalcID in VRCalcIDs)
			{
				VRCalc calc = new VRCalc(vrCalcBatch.DBInfo, VRCalcID);
				calcs.Add(calc);
			}

			return calcs;
		}
    }
}
