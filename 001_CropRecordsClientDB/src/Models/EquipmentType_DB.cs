/*
 * Appends the CREATE TABLE statement for equipmenttypes to the caller's list. It is a lookup list
 * of type names with a sort order and deleted and obsolete flags.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class EquipmentType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // equipmenttypename is compared through COLLATE NOCASE, which folds ASCII letters
            // only.
            ChangesToMake.Add("CREATE TABLE equipmenttypes" +
                "(" +
                "equipmenttypeid GUID NOT NULL," +
                "sortorder INTEGER DEFAULT 0," +
                "deleted INTEGER DEFAULT 0," +
                "obsolete INTEGER DEFAULT 0," +
                "equipmenttypename Text COLLATE NOCASE," +
                "CONSTRAINT equipmenttypes_pkey PRIMARY KEY (equipmenttypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
