/*
 * Defines the companyfarmresponsibilities table by appending its CREATE TABLE statement to a
 * caller's list. InitializeData and Update1 add nothing.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFarmResponsibility_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // Ties a company, a farm and a farm contact together for a season, with the
            // responsibility as free text. All three ids are required.
            ChangesToMake.Add("CREATE TABLE companyfarmresponsibilities(" +
            "companyfarmresponsibilityid GUID NOT NULL," +
            "companyid GUID NOT NULL," +
            "farmid GUID NOT NULL," +
            "farmcontactid GUID NOT NULL," +
            "season TEXT," +
            "responsibility TEXT," +
            "deleted INTEGER DEFAULT 0," +
            "CONSTRAINT companyfarmresponsibilities_pkey PRIMARY KEY (companyfarmresponsibilityid));");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
