/*
 * Supplies the SQL that creates the weedobservationdetails table, keyed by a GUID, with integer
 * deleted and datecreated columns defaulting to 0. CreateTable only appends the statement to the
 * caller's list, and InitializeData seeds nothing.
 */
using System.Collections.Generic;


namespace CropRecordsClientDB
{
    public static class WeedObservationDetail_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add(
"CREATE TABLE weedobservationdetails(" +
"weedobservationdetailid GUID NOT NULL," +
"deleted INTEGER default 0," +
"weedobservationid GUID NOT NULL," +
"weedid GUID NOT NULL," +
"weedstage Text," +
"severity Text," +
"distribution Text," +
"datecreated INTEGER default 0," +
"weedname Text," +
"weedtype Text," +
"CONSTRAINT weedobservationdetails_pkey PRIMARY KEY (weedobservationdetailid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
