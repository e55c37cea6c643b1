/*
 * Reads the zone yields of a crop planting from the planting's local SQLite database, as extension
 * methods. The first method queries only the IDs of live rows and builds each
 * CropPlantingZoneYield from its ID and the planting's DBInfo. The second method takes that list
 * and keeps the numeric zones 1 to 10.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The zone yields of a crop planting. Zones are stored as text, "1" to "10" for the ten-zone
    /// layout.
    /// </summary>
    public static class CropPlantingZoneYield_Manager
    {
        /// <summary>
        /// The live zone yields of the planting, in zone order.
        /// </summary>
        public static List<CropPlantingZoneYield> CropPlantingZoneYields(this CropPlanting cropPlanting)
        {
            List<CropPlantingZoneYield> Result = new List<CropPlantingZoneYield>();

            // CAST(zone AS INTEGER) sorts "2" before "10", where plain text order would put "10"
            // first. The second key orders zones that cast to the same number by their text; for
            // example, non-numeric zones all cast to 0.
            string Sql = "SELECT cropplantingzoneyieldid FROM cropplantingzoneyields WHERE (cropplantingid=@cropplantingid) and (deleted=0) ORDER BY CAST(zone AS INTEGER), zone";
            using (SQLiteConnection conn = new SQLiteConnection(cropPlanting.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(Sql, conn))
                {
                    cmd.Parameters.AddWithValue("@cropplantingid", cropPlanting.CropPlantingID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, cropPlanting.TimingLogger))
                        {
                            da.Fill(dt);
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Each ID read is handed to the CropPlantingZoneYield constructor
                                // with the planting's DBInfo.
                                Result.Add(new CropPlantingZoneYield(cropPlanting.DBInfo, (Guid)dr["cropplantingzoneyieldid"]));
                            }
                        }
                    }
                }
                conn.Close();
            }

            return Result;
        }

        /// <summary>
        /// Only the zone yields of zones 1 to 10.
        /// </summary>
        public static List<CropPlantingZoneYield> CropPlantingZoneYieldsForTenZones(this CropPlanting cropPlanting)
        {
            // Zones that are not whole numbers, such as "A" or "1.5", fail TryParse and are
            // dropped, and "11" parses but is out of range. The query's zone order is kept.
            return cropPlanting.CropPlantingZoneYields()
                .Where(zoneYield => int.TryParse(zoneYield.Zone, out int zone) && zone >= 1 && zone <= 10)
                .ToList();
        }
    }
}
