/*
 * Holds only the companysoilsamplepackages schema: CreateTable appends its CREATE TABLE text to
 * ChangesToMake, while InitializeData and Update1 do nothing, and no download request is queued
 * here.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    public static class CompanySoilSamplePackage_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            // sortorder defaults to 0.
            ChangesToMake.Add(@"CREATE TABLE companysoilsamplepackages(companysoilsamplepackageid GUID NOT NULL,companyid GUID NOT NULL,soilsamplepackagename TEXT,sortorder INTEGER DEFAULT 0,deleted INTEGER DEFAULT 0,CONSTRAINT companysoilsamplepackages_pkey PRIMARY KEY (companysoilsamplepackageid));");
        }
        public static void InitializeData(DBInfo dbinfo)
        {
        }
        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
}
