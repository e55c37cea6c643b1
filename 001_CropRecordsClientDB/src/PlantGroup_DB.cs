/*
 * Supplies the plantgroups table DDL by appending it to the caller's list of schema changes;
 * nothing is executed here.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class PlantGroup_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // NOCASE makes name comparisons ignore case.
            ChangesToMake.Add("CREATE TABLE plantgroups(plantgroupid GUID NOT NULL,deleted INTEGER DEFAULT 0,plantgroupname Text COLLATE NOCASE,CONSTRAINT plantgroups_pkey PRIMARY KEY (plantgroupid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {

        }
    }
}
