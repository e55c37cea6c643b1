/*
 * Supplies the DDL for the crophealthobservationdetails table. CreateTable only appends the
 * statement to the caller's list and does not run it. The text columns use COLLATE NOCASE, so
 * comparisons on them ignore case, and datecreated holds DateTime ticks.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsClientDB
{
    public static class CropHealthObservationDetail_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE crophealthobservationdetails(crophealthobservationdetailid GUID NOT NULL,weedobservationid GUID NOT NULL,deleted INTEGER DEFAULT 0,severity Text COLLATE NOCASE,distribution Text COLLATE NOCASE,crophealthname Text COLLATE NOCASE,datecreated INTEGER DEFAULT 0,CONSTRAINT crophealthobservationdetails_pkey PRIMARY KEY (crophealthobservationdetailid));");

        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }


    }
}
