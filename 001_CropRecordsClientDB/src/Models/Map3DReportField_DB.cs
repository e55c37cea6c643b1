/*
 * Adds the CREATE TABLE statement for map3dreportfields to the caller's list. This is a link table
 * in which each row pairs one map3dreport id with one map3d id.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class Map3DReportField_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE map3dreportfields(map3dreportfieldid GUID NOT NULL,deleted INTEGER DEFAULT 0,map3dreportid GUID NOT NULL,map3did GUID NOT NULL,CONSTRAINT map3dreportfield_pkey PRIMARY KEY (map3dreportfieldid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
