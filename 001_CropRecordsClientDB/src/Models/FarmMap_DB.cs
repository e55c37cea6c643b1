/*
 * Appends the CREATE TABLE statement for farmmaps to the caller's list. Each row is one map tied
 * to a farm id and a file reference id.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class FarmMap_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // acresnominal and acresgps are kept as two separate REAL values, both 0.0 until set.
            // datecreated is an INTEGER that defaults to 0.
            ChangesToMake.Add("CREATE TABLE farmmaps" +
                "(" +
                "farmmapid GUID NOT NULL," +
                "deleted INTEGER DEFAULT 0," +
                "farmid GUID NOT NULL," +
                "acresnominal REAL DEFAULT 0.0," +
                "acresgps REAL DEFAULT 0.0," +
                "filereferenceid GUID NOT NULL," +
                "farmmapnotes text," +
                "datecreated INTEGER DEFAULT 0," +
                "CONSTRAINT farmmaps_pkey PRIMARY KEY (farmmapid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
