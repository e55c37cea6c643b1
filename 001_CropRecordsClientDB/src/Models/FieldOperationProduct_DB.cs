/*
 * Adds the CREATE TABLE statement for fieldoperationproducts to the caller's list. Each row links
 * a field operation to a product and to a work order product id. The rate is stored as text, while
 * total quantity and acres are REAL values defaulting to 0.0. InitializeData and Update1 add
 * nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FieldOperationProduct_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE fieldoperationproducts(fieldoperationproductid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldoperationid GUID NOT NULL,herbicideid GUID NOT NULL,herbicide Text,rate Text,ratetype Text,notes Text,totalquantityofproduct REAL DEFAULT 0.0,totalquantityunit Text,hoursrainfast Text,herbicidegroup Text,fieldworkorderproductid GUID NOT NULL,acres REAL DEFAULT 0.0,CONSTRAINT fieldoperationproducts_pkey PRIMARY KEY (fieldoperationproductid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

        public static void Update1(List<string> ChangesToMake)
        {
        }
    }
}
