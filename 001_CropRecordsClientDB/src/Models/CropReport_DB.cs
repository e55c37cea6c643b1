using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    /// <summary>
    /// The cropreports table, with the columns that CropReport reads and writes.
    /// </summary>
    public static class CropReport_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE cropreports(cropreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,farmcontactid GUID NOT NULL,cropyear INTEGER DEFAULT 0,description TEXT,reportdataversion TEXT,reportdatajson TEXT,reportdate INTEGER DEFAULT 0,cropreporttitle TEXT,CONSTRAINT cropreports_pkey PRIMARY KEY (cropreportid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// CreateTable already holds every column, so there is nothing to change.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
