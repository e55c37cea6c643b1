/*
 * Adds the SQL for fieldoperationseedrates to the caller's list. Each row ties a field operation
 * to a work order seed rate, a planting variety and a crop variety, and stores a REAL rate with a
 * text unit.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FieldOperationSeedRate_DB
	{	
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE fieldoperationseedrates(fieldoperationseedrateid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldoperationid GUID NOT NULL,fieldworkorderseedrateid GUID NOT NULL,rate REAL DEFAULT 0.0,rateunit Text,cropplantingvarietyid GUID NOT NULL,cropvarietyid GUID NOT NULL,cropvarietyname Text,CONSTRAINT fieldoperationseedrates_pkey PRIMARY KEY (fieldoperationseedrateid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
