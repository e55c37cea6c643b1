/*
 * Supplies the SQL that creates the variable rate map reports table, appending it to the caller's
 * list of schema changes rather than running it.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class VariableRateMapReport_DB
    {

        public static void CreateTable(List<String> ChangesToMake)
        {
            // The report date is stored in an INTEGER column, and the deleted flag is stored as an
            // integer defaulting to 0.
            ChangesToMake.Add("CREATE TABLE variableratemapreports(variableratemapreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmcontactid GUID NOT NULL,logofilereferenceid GUID NOT NULL,description Text,farmid GUID NOT NULL,reportdate INTEGER DEFAULT 0,reportdataversion Text,reportdatajson Text,CONSTRAINT variableratemapreports_pkey PRIMARY KEY (variableratemapreportid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<String> ChangesToMake)
        {
        }

    }
}
