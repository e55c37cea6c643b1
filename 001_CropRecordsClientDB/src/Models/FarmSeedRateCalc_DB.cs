/*
 * Adds the SQL for farmseedratecalcs, one row per farm, crop year and crop variety, to the
 * caller's list. Every numeric input and result is a Double that defaults to 0. Each rate or
 * weight has a matching text unit column, and the matching pair has to be read together.
 * InitializeData adds no rows.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FarmSeedRateCalc_DB
	{	
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE farmseedratecalcs(farmseedratecalcid GUID NOT NULL,farmid GUID NOT NULL,cropyear INTEGER DEFAULT 0,cropvarietyid GUID NOT NULL,cropvarietyname text,deleted INTEGER DEFAULT 0,seedlot text,tkw Double DEFAULT 0,tkw_unit text,desiredplantstand Double DEFAULT 0,desiredplantstandunit text,germinationpct Double DEFAULT 0,mortalitypct Double DEFAULT 0,seedingrate Double DEFAULT 0,seedingrateunit text,altseedingrate Double DEFAULT 0,altseedingrateunit text,CONSTRAINT farmseedratecalc_pkey PRIMARY KEY (farmseedratecalcid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
