/*
 * Adds the SQL for variableratelayerdefaults to the caller's list. Each row belongs to a contact
 * and stores JSON text with a version column. Its description uses COLLATE NOCASE, so case is
 * ignored when comparing descriptions.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class VariableRateLayerDefault_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE variableratelayerdefaults(variableratelayerdefaultid GUID NOT NULL,deleted INTEGER DEFAULT 0,contactid GUID NOT NULL,description Text COLLATE NOCASE,layerdefaultversion Text,layerdefaultjson Text,sortorder INTEGER DEFAULT 0,CONSTRAINT variableratelayerdefaults_pkey PRIMARY KEY (variableratelayerdefaultid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

    }
}
