/*
 * Adds the CREATE TABLE statement for revisions to the caller's list. The primary key is the pair
 * (tablename, rowid), so the same row id can appear once for each table name, for example once
 * under two different tables. The sync flags and error text sit beside the change times.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class Revision_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE revisions(rowid GUID NOT NULL,tablename TEXT,datechangeddint INTEGER DEFAULT 0,serverdatechangeddint INTEGER DEFAULT 0,clientdeviceid GUID NOT NULL,userid GUID NOT NULL,deleted INTEGER DEFAULT 0,obsolete INTEGER DEFAULT 0,syncrequired INTEGER DEFAULT 0,syncsent INTEGER DEFAULT 0,syncerror INTEGER DEFAULT 0,syncerrormessage TEXT,CONSTRAINT revisions_pkey PRIMARY KEY (tablename,rowid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
