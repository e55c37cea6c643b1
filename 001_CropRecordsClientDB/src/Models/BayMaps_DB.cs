/*
 * Defines the baymaps table by adding its CREATE TABLE statement to the caller's list. No rows are
 * seeded.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB.Models
{
	public static class BayMaps_DB
	{
		public static void CreateTable(List<string> ChangesToMake)
		{
			// The three file reference ids are required, while the matching captions and the notes
			// may be null. datecreatedticks and complete both default to 0, so complete reads 0
			// until it is set.
			ChangesToMake.Add("CREATE TABLE baymaps(" +
			"baymapid GUID NOT NULL," +
			"deleted INTEGER DEFAULT 0," +
			"fieldid GUID NOT NULL," +
			"farmcontactid GUID NOT NULL," +
			"filereferenceid1 GUID NOT NULL," +
			"filereferenceid2 GUID NOT NULL," +
			"filereferenceid3 GUID NOT NULL," +
			"cropplantingid GUID NOT NULL," +
			"notes text," +
			"mapcaption1 text," +
			"mapcaption2 text," +
			"mapcaption3 text," +
			"datecreatedticks INTEGER DEFAULT 0," +
			"complete INTEGER DEFAULT 0," +
			"CONSTRAINT baymap_pkey PRIMARY KEY (baymapid));");
		}
        
        public static void InitializeData(DBInfo dbinfo)
        {
        }
	}
}
