/*
 * Adds the CREATE TABLE statement for fieldworkorderseedrates to the caller's list. Each row links
 * a work order to a planting variety and a crop variety, and stores REAL rate and total required
 * values, each with its own text unit.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FieldWorkOrderSeedRate_DB
	{	
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE fieldworkorderseedrates(fieldworkorderseedrateid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldworkorderid GUID NOT NULL,cropplantingvarietyid GUID NOT NULL,rate REAL DEFAULT 0.0,rateunit Text,totalrequired REAL DEFAULT 0.0,totalrequiredunit Text,cropvarietyid GUID NOT NULL,cropvarietyname Text,CONSTRAINT fieldworkorderseedrates_pkey PRIMARY KEY (fieldworkorderseedrateid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
