/*
 * Builds the SQL for the cropplantingvarieties table, which ties a crop planting to a crop variety
 * with a rate and rate unit. It also creates two indexes: one on the row key and one on
 * cropplantingid, for looking up a planting's varieties.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CropPlantingVariety_DB
    {
        public static void CreateTable(List<string> changesToMake)
        {
            changesToMake.Add("CREATE TABLE cropplantingvarieties" +
                "(" +
                "cropplantingvarietyid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",cropplantingid GUID NOT NULL" +
                ",cropvarietyid GUID NOT NULL" +
                ",cropvarietydescription Text COLLATE NOCASE" +
                ",cropvarietyname Text COLLATE NOCASE" +
                ",rate REAL DEFAULT 0.0" +
                ",rateunit Text COLLATE NOCASE" +
                ",CONSTRAINT cropplantingvarieties_pkey PRIMARY KEY (cropplantingvarietyid)" +
                ");");
            //INDEXES
            changesToMake.Add("CREATE INDEX cropplantingvarieties_primary_key ON cropplantingvarieties(cropplantingvarietyid);");
            changesToMake.Add("CREATE INDEX cropplantingvarieties_cropplantingid_key ON cropplantingvarieties(cropplantingid);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Adds the same two indexes that CreateTable creates, for tables made before they existed.
        /// With no IF NOT EXISTS, CREATE INDEX fails on a table that already has them.
        /// </summary>
        public static void Update1(List<string> changesToMake)
        {
            //INDEXES
            changesToMake.Add("CREATE INDEX cropplantingvarieties_primary_key ON cropplantingvarieties(cropplantingvarietyid);");
            changesToMake.Add("CREATE INDEX cropplantingvarieties_cropplantingid_key ON cropplantingvarieties(cropplantingid);");
        }
    }
}
