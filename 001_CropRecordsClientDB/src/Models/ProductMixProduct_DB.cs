/*
 * Adds the CREATE TABLE statement for productmixproducts to the caller's list. Each row is one
 * product inside a product mix, with the rate kept as text. Its integer sortorder defaults to 0.
 * InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class ProductMixProduct_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE productmixproducts(productmixproductid GUID NOT NULL,deleted INTEGER DEFAULT 0,productmixid GUID NOT NULL,herbicideid GUID NOT NULL,herbicide Text,rate Text,ratetype Text,notes Text,hoursrainfast Text,herbicidegroup Text,sortorder INTEGER default 0,CONSTRAINT productmixproducts_pkey PRIMARY KEY (productmixproductid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
}
