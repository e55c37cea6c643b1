/*
 * Adds the DDL for the adjacentcroptypes table to a list of pending schema changes; the caller
 * runs them. The name column uses COLLATE NOCASE, so name comparisons ignore case. InitializeData
 * and Update1 add nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class AdjacentCropType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE adjacentcroptypes("
            + "adjacentcroptypeid GUID NOT NULL,"
            + "sortorder INTEGER DEFAULT 0,"
            + "deleted INTEGER DEFAULT 0,"
            + "adjacentcroptypename Text COLLATE NOCASE,"
            + "CONSTRAINT adjacentcroptypes_pkey PRIMARY KEY (adjacentcroptypeid)"
            + ");");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
