/*
 * Adds the CREATE TABLE statement for farmfertilizerratelimits to the caller's list, and nothing
 * runs here. Each row needs a farm, fertilizer and blend id, all NOT NULL. The category, product
 * and rating values are stored as text.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FarmFertilizerRateLimits_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE farmfertilizerratelimits(farmfertilizerratelimitid GUID NOT NULL,deleted INTEGER DEFAULT 0,farmid GUID NOT NULL,fertilizerid GUID NOT NULL,blendid GUID NOT NULL,category text,product text,aggressiveness text,soilmoisturerating text,CONSTRAINT farmfertilizerratelimit_pkey PRIMARY KEY (farmfertilizerratelimitid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }
    }
}
