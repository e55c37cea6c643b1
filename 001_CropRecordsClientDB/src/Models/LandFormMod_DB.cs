/*
 * Adds the SQL for landformmods to the caller's list. Each row belongs to a company and keeps its
 * data as JSON text with a version column, plus region text and an integer obsolete flag.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class LandFormMod_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE landformmods(landformmodid GUID NOT NULL,deleted INTEGER DEFAULT 0,companyid GUID NOT NULL,description text,category text,jsondata text,jsonversion text,region text,obsolete INTEGER DEFAULT 0,CONSTRAINT landformmod_pkey PRIMARY KEY (landformmodid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
