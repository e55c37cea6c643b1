using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.Common;
using System.Linq;
using CropRecordsPCL;
using NLog;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    #region *** Database ***
    public static class TissueTestFieldArea_DB
    {
        /// <summary>
        /// Creates the table: invoked when we are creating a new database file.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            //Creates Tissue Test Field Area (not tissue test locations) Table and associated triggers.
            ChangesToMake.Add("CREATE TABLE tissuetestfieldareas(tissuetestfieldareaid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldarea Text COLLATE NOCASE,obsolete integer default 0,sortorder integer default 0,CONSTRAINT tissuetestfieldareas_pkey PRIMARY KEY (tissuetestfieldareaid));");
        }

        public static void Update1(List<string> ChangesToMake)
        {
            //No changes to make when going from 0 to 1.
        }
    }
    #endregion

}
