/*
 * Adds the CREATE TABLE statement for fieldsoilsamplepointshistories to the caller's list. Each
 * row records a field, a contact and an operation text, with the time as an integer ticks value
 * defaulting to 0. InitializeData and Update1 add nothing.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class FieldSoilSamplePointsHistory_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE fieldsoilsamplepointshistories(fieldsoilsamplepointshistoryid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,contactid GUID NOT NULL,operation Text,timestampticks INTEGER DEFAULT 0,CONSTRAINT fieldsoilsamplepointshistories_pkey PRIMARY KEY (fieldsoilsamplepointshistoryid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

        public static void Update1(List<string> ChangesToMake)
		{
		}
	}
}
