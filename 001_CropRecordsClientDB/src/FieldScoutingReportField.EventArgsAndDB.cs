/*
 * Defines the event-argument type for one field entry of a scouting report, plus the schema step
 * that appends the fieldscoutingreportfields CREATE TABLE statement to a caller's list of changes;
 * the data-initialisation and first-update hooks are empty.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldScoutingReportField_EventArgs : CR_EventArgs
    {
        public Guid FieldScoutingReportFieldID = Guid.Empty;
        public Guid FieldScoutingReportID = Guid.Empty;
        public Guid WeedObservationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
    }
    public static class FieldScoutingReportField_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // All four link columns (field, crop planting, weed observation and report) are NOT
            // NULL, so an entry with no link must store Guid.Empty rather than NULL.
            ChangesToMake.Add("CREATE TABLE fieldscoutingreportfields(fieldscoutingreportfieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,cropplantingid GUID NOT NULL,weedobservationid GUID NOT NULL,fieldscoutingreportid GUID NOT NULL,CONSTRAINT fieldscoutingreportfields_pkey PRIMARY KEY (fieldscoutingreportfieldid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        { }
        public static void Update1(List<string> ChangesToMake)
        { }
    }
}
