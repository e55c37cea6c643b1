/*
 * Holds the schema steps for the generalfarmreportfiles table. CreateTable appends a CREATE TABLE
 * statement to the caller's list instead of running it, with generalfarmreportfileid as the
 * primary key and deleted defaulting to 0.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class GeneralFarmReportFile_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE generalfarmreportfiles(generalfarmreportfileid GUID NOT NULL,generalfarmreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,filereferenceid GUID NOT NULL,CONSTRAINT " + "generalfarmreportfiles" + "_pkey PRIMARY KEY (" + "generalfarmreportfileid" + "));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
