/*
 * Builds the schema for the fileinstances table by appending SQL text to the caller's list instead
 * of running it.
 */
using System.Collections.Generic;


namespace CropRecordsClientDB
{
	public static class FileInstance_DB
	{
		
		public static void CreateTable(List<string> ChangesToMake)
		{
			
			// fileinstanceid is the primary key, so inserting a duplicate ID fails. The ready,
			// failed and compressed columns hold 0 or 1 and default to 0.
			ChangesToMake.Add
			("CREATE TABLE fileinstances(" +
				"fileinstanceid GUID NOT NULL," +
				"filereferenceid GUID NOT NULL," +
				"ready INTEGER DEFAULT 0," +
				"failed INTEGER DEFAULT 0," +
				"filename Text," +
				"instancetimestamp INTEGER default 0," +
				"compressed INTEGER default 0," +
				"CONSTRAINT fileinstances_pkey PRIMARY KEY (fileinstanceid));");
		}
		
		/// <summary>
		/// Adds no statements to the list.
		/// </summary>
		public static void Update1(List<string> ChangesToMake)
		{

		}
		
	}
}
