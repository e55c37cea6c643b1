/*
 * Adds the CREATE TABLE statement for swatmaps to the caller's list. Each row has three file
 * reference ids, each paired with a caption by its number, for a field and crop planting. It also
 * stores a creation time in ticks and an integer complete flag.
 */
using CropRecordsClientDB;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
	public static class SwatMaps_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
            ChangesToMake.Add("CREATE TABLE swatmaps(swatmapid GUID NOT NULL,deleted INTEGER DEFAULT 0,fieldid GUID NOT NULL,farmcontactid GUID NOT NULL,filereferenceid1 GUID NOT NULL,filereferenceid2 GUID NOT NULL,filereferenceid3 GUID NOT NULL,cropplantingid GUID NOT NULL,notes text,mapcaption1 text,mapcaption2 text,mapcaption3 text,datecreatedticks INTEGER DEFAULT 0,complete INTEGER DEFAULT 0,CONSTRAINT swatmap_pkey PRIMARY KEY (swatmapid));");
		}

		public static void InitializeData(DBInfo dbinfo) 
		{          
        }

	}
}
