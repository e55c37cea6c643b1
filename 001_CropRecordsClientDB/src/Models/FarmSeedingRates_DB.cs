/*
 * Adds the CREATE TABLE statement for farmseedingrates to the caller's list. In this table the
 * rate is a text column rather than a number, with a separate unit column beside it.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FarmSeedingRates_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE farmseedingrates(farmseedingrateid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,category text,system text,rate text,rateunit text,CONSTRAINT farmseedingrate_pkey PRIMARY KEY (farmseedingrateid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
