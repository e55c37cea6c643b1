/*
 * Adds the CREATE TABLE statement for soiltestreportformats to a caller's list of schema changes
 * rather than running it. The key is soiltestreportformatid, and deleted and obsolete both default
 * to 0.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestReportFormat_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE soiltestreportformats(soiltestreportformatid GUID NOT NULL,contactid GUID NOT NULL,deleted INTEGER DEFAULT 0,description Text,format text,obsolete INTEGER DEFAULT 0,CONSTRAINT soiltestreportformats_pkey PRIMARY KEY (soiltestreportformatid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
