/*
 * Defines the event-argument type carrying a scouting report ID and a farm ID, plus the schema
 * step that appends the fieldscoutingreports CREATE TABLE statement to a caller's list of changes;
 * the data-initialisation and first-update hooks do nothing.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldScoutingReport_EventArgs : CR_EventArgs
    {
        public Guid FieldScoutingReportID = Guid.Empty;
        public Guid FarmID = Guid.Empty;
    }
    public static class FieldScoutingReport_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // reportdate is an INTEGER column that defaults to 0, so the report date is stored as
            // a number rather than as text.
            ChangesToMake.Add("CREATE TABLE fieldscoutingreports(fieldscoutingreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,reportdate INTEGER DEFAULT 0,createdbyfarmcontactid GUID NOT NULL,description Text,farmid GUID NOT NULL,CONSTRAINT fieldscoutingreports_pkey PRIMARY KEY (fieldscoutingreportid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        { }
        public static void Update1(List<string> ChangesToMake)
        { }
    }
}
