/*
 * Adds the SQL for plantstandreports to the caller's list. Each report has a farm, a contact, a
 * description and a date as integer ticks. This class has no InitializeData.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class PlantStandReport_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE plantstandreports(plantstandreportid GUID NOT NULL,deleted INTEGER default 0,farmid GUID NOT NULL,reportdateticks INTEGER default 0,farmcontactid GUID NOT NULL,description text,CONSTRAINT plantstandreports_pkey PRIMARY KEY (plantstandreportid));");
		}

	}
}
