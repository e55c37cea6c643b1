/*
 * Keeps the schema for the weed-distribution table. CreateTable appends the CREATE TABLE statement
 * to the caller's list instead of running it, and InitializeData adds no seed rows.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class WeedDistribution_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // The ID is the primary key, and distribution text compares without regard to case
            // through COLLATE NOCASE. The flags and sortorder default to 0 at the database level,
            // while the C# row classes default sortorder to the current ticks.
            ChangesToMake.Add("CREATE TABLE weeddistributions(weeddistributionid GUID NOT NULL," +
                                                    "sortorder integer DEFAULT 0," +
                                                    "deleted INTEGER DEFAULT 0," +
                                                    "obsolete INTEGER DEFAULT 0," +
                                                    "distribution Text COLLATE NOCASE," +
                                                    "CONSTRAINT weeddistributions_pkey PRIMARY KEY (weeddistributionid));"); ;
        }

        public static void InitializeData(DBInfo dbinfo)
        {

        }
    }
}
