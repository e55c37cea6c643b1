/*
 * Adds the SQL for map3dreports to the caller's list. Each report belongs to a farm and a farm
 * contact, and its date is stored as integer ticks defaulting to 0.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class Map3DReport_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE map3dreports(map3dreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,description text,farmcontactid GUID NOT NULL,reportdateticks INTEGER DEFAULT 0,CONSTRAINT map3dreport_pkey PRIMARY KEY (map3dreportid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
