/*
 * Supplies the DDL for the usernotes table. CreateTable appends the statement to the caller's list
 * without running it. The viewed and deleted columns hold 0/1 integers, and dateviewed holds
 * ticks.
 */
using System;
using System.Collections.Generic;


namespace CropRecordsClientDB
{
    public static class UserNote_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE usernotes(usernoteid GUID NOT NULL,deleted INTEGER DEFAULT 0,userid GUID NOT NULL,noteid GUID NOT NULL,viewed INTEGER DEFAULT 0,dateviewed integer DEFAULT 0,CONSTRAINT userntoes_pkey PRIMARY KEY (usernoteid));");

        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }


    }
}
