/*
 * Defines the companycrophealths table of per-company crop health names by appending its CREATE
 * TABLE statement to a caller's list.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;


namespace CropRecordsClientDB.Models
{
    public static class CompanyCropHealth_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // sortorder defaults to 0, so names inserted without an order all tie at 0.
            ChangesToMake.Add("CREATE TABLE companycrophealths("+
                "companycrophealthid GUID NOT NULL,"+
                "companyid GUID NOT NULL,"+
                "crophealthname TEXT,"+
                "sortorder INTEGER DEFAULT 0,"+
                "deleted INTEGER DEFAULT 0,"+
                "CONSTRAINT companycrophealths_pkey PRIMARY KEY (companycrophealthid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
