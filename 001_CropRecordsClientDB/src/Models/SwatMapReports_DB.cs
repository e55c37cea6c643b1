/*
 * Adds the SQL for swatmapreports to the caller's list. Each report belongs to a farm and a farm
 * contact, and stores its date as integer ticks defaulting to 0.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class SwatMapReports_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE swatmapreports(swatmapreportid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,description text,farmcontactid GUID NOT NULL,reportdateticks INTEGER DEFAULT 0,CONSTRAINT swatmapreport_pkey PRIMARY KEY (swatmapreportid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
