/*
 * Adds the CREATE TABLE statement for soiltestreportfields to a caller's list of schema changes
 * instead of running it. The table is keyed by soiltestreportfieldid, and deleted defaults to 0.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class SoilTestReportField_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE soiltestreportfields(soiltestreportfieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,soiltestreportid GUID NOT NULL,fieldid GUID NOT NULL,CONSTRAINT soiltestreportfields_pkey PRIMARY KEY (soiltestreportfieldid));");
        }
        public static void Update1(List<string> ChangesToMake)
        {

        }
    }
}
