/*
 * Adds the DDL for the weedobservationrequests table to a list of pending schema changes instead
 * of executing it; InitializeData seeds nothing.
 */
using CropRecordsClientDB_Standard;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class WeedObservationRequest_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // deleted defaults to 0, matching the soft-delete flag that Load reads.
            ChangesToMake.Add("CREATE TABLE weedobservationrequests(weedobservationrequestid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldworkorderid GUID NOT NULL,notes Text,description Text,weedobservationrequesttype Text,CONSTRAINT weedobservationrequests_pkey PRIMARY KEY (weedobservationrequestid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {

        }
    }
}
