/*
 * Appends the SQL for filesyncdetectedchanges, which holds only file paths; because filepath is
 * the primary key, a plain INSERT of a path already present fails with a constraint error.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models.FileSync
{
    public static class FileSyncDetectedChanges_DB
    {
        #region Create/Update

        public static void CreateTable(List<string> ChangesToMake, DBInfo dbinfo)
        {
            ChangesToMake.Add(@"CREATE TABLE filesyncdetectedchanges(filepath Text,CONSTRAINT filesyncdetectedchanges_pkey PRIMARY KEY (filepath));");
            ChangesToMake.Add(@"CREATE INDEX filesyncdetectedchanges_index ON filesyncdetectedchanges(filepath);");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        #endregion
    }
}
