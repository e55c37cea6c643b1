/*
 * Adds the CREATE TABLE statement for swatmapreportfields to the caller's list. This is a link
 * table in which each row pairs one swatmapreport id with one swatmap id.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class SwatMapReportFields_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE swatmapreportfields(swatmapreportfieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,swatmapreportid GUID NOT NULL,swatmapid GUID NOT NULL,CONSTRAINT swatmapreportfield_pkey PRIMARY KEY (swatmapreportfieldid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
