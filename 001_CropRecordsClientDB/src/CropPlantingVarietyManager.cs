/*
 * Extension methods that navigate from a crop planting variety to its planting, its variety, and
 * the yield rows that point to it. Each call builds new objects from the variety's DBInfo and a
 * stored ID. Nothing is cached on the variety, so every call reads the database again. The yield
 * lookup first selects only the matching IDs, then builds one CropPlantingYield per ID.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class CropPlantingVarietyManager
    {
        public static CropPlanting CropPlanting( this CropPlantingVariety cropPlantingVariety)
        {
            // A new CropPlanting is built on every call from the variety's DBInfo and its
            // CropPlantingID.
            return new CropPlanting(cropPlantingVariety.DBInfo,cropPlantingVariety.CropPlantingID);
        }
        public static CropVariety Variety(this CropPlantingVariety cropPlantingVariety)
        {
            return new CropVariety(cropPlantingVariety.DBInfo,cropPlantingVariety.CropVarietyID);
        }
        
        public static List<CropPlantingYield> CropPlantingYields(this CropPlantingVariety cropPlantingVariety)
        {
            List<CropPlantingYield> yields = new List<CropPlantingYield>();

            // Only rows with deleted=0 are returned, so soft-deleted yields are skipped; if
            // nothing matches, the method returns an empty list.
            string query = "SELECT cropplantingyieldid FROM cropplantingyields WHERE ((cropplantingvarietyid=@cropplantingvarietyid) and (deleted=0))";

            using (SQLiteConnection con = new SQLiteConnection(cropPlantingVariety.DBInfo.ConnectionString))
            {
                con.Open();

                using (SQLiteCommand cmd = new SQLiteCommand(query, con))
                {
                    cmd.Parameters.AddWithValue("@cropplantingvarietyid", cropPlantingVariety.CropPlantingVarietyID);

                    using (System.Data.DataTable dt = new System.Data.DataTable())
                    {

                        using (var da = new SRSQLiteDataAdapter(cmd, cropPlantingVariety.TimingLogger))
                        {
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach(DataRow dr in dt.Rows)
                                {
                                    // Each ID is parsed from its text form and passed to the
                                    // CropPlantingYield constructor, which runs its own Load
                                    // query; three yields therefore cost one ID query plus three
                                    // row queries.
                                    Guid CropPlantingYieldID = new Guid( dr["cropplantingyieldid"].ToString());
                                    yields.Add(new CropPlantingYield(cropPlantingVariety.DBInfo,CropPlantingYieldID));
                                }

                            }
                        }

                    }
                }

                con.Close();
            }
            return yields;
        }


    }
}
