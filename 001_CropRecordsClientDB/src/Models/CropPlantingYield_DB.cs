/*
 * Builds the CREATE TABLE for cropplantingyields, where each row ties a yield to both a planting
 * and one of its planting varieties. Only yield is numeric. Protein, bushel weight, dockage and
 * the other measures are stored as case-insensitive text, so any sort or comparison on them works
 * on text, not numbers.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CropPlantingYield_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {

            ChangesToMake.Add("CREATE TABLE cropplantingyields" +
                "(" +
                "cropplantingyieldid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",cropplantingid GUID NOT NULL" +
                ",cropplantingvarietyid GUID NOT NULL" +
                ",yield REAL DEFAULT 0.0" +
                ",protein Text COLLATE NOCASE" +
                ",yieldunit Text COLLATE NOCASE" +
                ",bushelweight Text COLLATE NOCASE" +
                ",bushelweightunit Text COLLATE NOCASE" +
                ",dockage Text COLLATE NOCASE" +
                ",percentgreen Text COLLATE NOCASE" +
                ",percentfusarium Text COLLATE NOCASE" +
                ",totalquantity Text COLLATE NOCASE" +
                ",totalquantityunit Text COLLATE NOCASE" +
                ",CONSTRAINT cropplantingyields_pkey PRIMARY KEY (cropplantingyieldid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Appends nothing, so calling it leaves the table unchanged.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
