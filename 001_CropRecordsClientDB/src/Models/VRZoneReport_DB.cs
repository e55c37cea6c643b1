/*
 * Adds the CREATE TABLE statement for vrzonereports to the caller's list. Each report has a farm,
 * a contact, a description and a date as integer ticks.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class VRZoneReport_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE vrzonereports(vrzonereportid GUID NOT NULL,deleted INTEGER default 0,farmid GUID NOT NULL,reportdateticks INTEGER default 0,farmcontactid GUID NOT NULL,description text,CONSTRAINT vrzonereports_pkey PRIMARY KEY (vrzonereportid));");
		}

	}
}
