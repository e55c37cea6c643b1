/*
 * Adds the DDL for the crophealths table to a list that the caller runs later. Names compare
 * without regard to case, and deleted and sortorder default to 0.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public static class CropHealth_DB
    {
        public static void CreateTable(List<String> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE crophealths(crophealthid GUID NOT NULL,deleted INTEGER DEFAULT 0,sortorder INTEGER DEFAULT 0,crophealthname Text COLLATE NOCASE,CONSTRAINT crophealths_pkey PRIMARY KEY (crophealthid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
}
