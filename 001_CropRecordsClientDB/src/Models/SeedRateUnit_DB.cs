/*
 * Adds the SQL for seedrateunits to the caller's list. Its three text columns use COLLATE NOCASE,
 * so comparisons on them ignore letter case, and "Lbs" matches "lbs".
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class SeedRateUnit_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE seedrateunits(seedrateunitid GUID NOT NULL,deleted INTEGER default 0,seedrateunit Text COLLATE NOCASE,unitof Text COLLATE NOCASE,unitper Text COLLATE NOCASE,sortorder INTEGER default 0,CONSTRAINT seedrateunits_pkey PRIMARY KEY (seedrateunitid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

    }
}
