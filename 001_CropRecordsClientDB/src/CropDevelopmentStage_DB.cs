/*
 * Supplies schema setup for cropdevelopmentstages. CreateTable appends its DDL to the caller's
 * list instead of executing it, the text column compares case-insensitively, and InitializeData
 * does nothing.
 */
using CropRecordsPCL;
using NLog;
using System.Collections.Generic;
using System.Data.SQLite;



namespace CropRecordsClientDB
{
	public static class CropDevelopmentStage_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			ChangesToMake.Add("CREATE TABLE cropdevelopmentstages(cropdevelopmentstageid GUID NOT NULL,deleted INTEGER DEFAULT 0,cropid GUID NOT NULL,developmentstage Text COLLATE NOCASE,sortorder INTEGER DEFAULT 0,CONSTRAINT cropdevelopmentstages_pkey PRIMARY KEY (cropdevelopmentstageid));");



		}





		public static void InitializeData(DBInfo dbinfo)
		{


		}
	}
}
