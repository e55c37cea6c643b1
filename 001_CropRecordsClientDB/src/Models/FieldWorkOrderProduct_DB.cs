/*
 * Adds the SQL for fieldworkorderproducts to the caller's list. Each row is a product line on a
 * work order, with the rate as text and the total quantity as REAL. The integer sortorder defaults
 * to 0 and sets where the row is placed. InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FieldWorkOrderProduct_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE fieldworkorderproducts(fieldworkorderproductid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldworkorderid GUID NOT NULL,herbicideid GUID NOT NULL,herbicide Text,rate Text,ratetype Text,notes Text,totalquantityofproduct REAL DEFAULT 0.0,totalquantityunit Text,hoursrainfast Text,herbicidegroup Text,sortorder INTEGER default 0,CONSTRAINT fieldworkorderproducts_pkey PRIMARY KEY (fieldworkorderproductid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }

    }
}
