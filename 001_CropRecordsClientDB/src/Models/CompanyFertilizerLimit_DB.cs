/*
 * Supplies the SQL that creates the companyfertilizerlimits table, adding it to the caller's list
 * instead of running it. Each row belongs to a company and stores its limit table as JSON text
 * with a separate version column. InitializeData adds nothing.
 */
using System;
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class CompanyFertilizerLimit_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE companyfertilizerlimits(companyfertilizerlimitid GUID NOT NULL,deleted INTEGER DEFAULT 0,companyid GUID NOT NULL,basemaxrate Double DEFAULT 0,product text,basemaxrateunit text,fertilizerlimittablejson text,fertilizerlimittablejsonversion text,CONSTRAINT companyfertilizerlimit_pkey PRIMARY KEY (companyfertilizerlimitid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
