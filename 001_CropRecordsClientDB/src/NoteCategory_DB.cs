using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Schema steps for the note category table, queued for the caller to run.
    /// </summary>
    public static class NoteCategory_DB
    {
        // All the method needed for adding and upgrading the database to allow note categories

        public static void CreateTable(List<string> ChangesToMake)
        {
            // The statement is added to the list, not run, so the caller controls when and in what
            // order it executes.
            ChangesToMake.Add("CREATE TABLE notecategories(notecategoryid GUID NOT NULL,"
                    + "deleted INTEGER DEFAULT 0,"
                    + "notecategoryname Text COLLATE NOCASE,"
                    + "notetype INTEGER DEFAULT 0,"
                    + "obsolete INTEGER DEFAULT 0,"
                    + "sortorder integer DEFAULT 0,"
                    + "CONSTRAINT notecategories_pkey PRIMARY KEY (notecategoryid));");
        }

        /// <summary>
        /// A new database starts with no note categories.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo) // All the starting data in a new database
        {
        }
    }
}
