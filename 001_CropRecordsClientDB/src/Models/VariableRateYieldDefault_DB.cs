/*
 * Adds the SQL for variablerateyielddefaults to the caller's list. Each row belongs to a contact
 * and stores JSON text with a version column. Its description uses COLLATE NOCASE, so case is
 * ignored when comparing descriptions.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class VariableRateYieldDefault_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variablerateyielddefaults(variablerateyielddefaultid GUID NOT NULL,deleted INTEGER DEFAULT 0,contactid GUID NOT NULL,description Text COLLATE NOCASE,yielddefaultversion Text,yielddefaultjson Text,sortorder INTEGER DEFAULT 0,CONSTRAINT variablerateyielddefaults_pkey PRIMARY KEY (variablerateyielddefaultid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

    }
}
