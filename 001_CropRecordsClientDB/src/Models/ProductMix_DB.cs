/*
 * Adds the SQL for productmixes to the caller's list. Each mix belongs to a company and is tied to
 * a crop and a crop variety id, with an integer sortorder. InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class ProductMix_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE productmixes(productmixid GUID NOT NULL,companyid GUID NOT NULL,description TEXT,sortorder INTEGER DEFAULT 0,cropid GUID NOT NULL,cropvarietyid GUID NOT NULL,deleted INTEGER DEFAULT 0,CONSTRAINT productmixes_pkey PRIMARY KEY (productmixid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
