/*
 * Adds the SQL that creates the diseaseobservationdetails table to the caller's list of schema
 * changes instead of running it. InitializeData adds no rows.
 */
using CropRecordsClientDB.EventArguments;
using System.Data.SQLite;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class DiseaseObservationDetail_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Text columns compare case-insensitively, and datecreated holds DateTime Ticks.
            ChangesToMake.Add("CREATE TABLE diseaseobservationdetails(diseaseobservationdetailid GUID NOT NULL,weedobservationid GUID NOT NULL,deleted INTEGER DEFAULT 0,severity Text COLLATE NOCASE,distribution Text COLLATE NOCASE,diseasename Text COLLATE NOCASE,datecreated INTEGER DEFAULT 0,CONSTRAINT diseaseobservationdetails_pkey PRIMARY KEY (diseaseobservationdetailid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
