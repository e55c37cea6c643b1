/*
 * Supplies the CREATE TABLE statement for fieldoperationfertilizers, which records a fertilizer
 * and its rate for a field operation and holds a fieldworkorderfertilizerid for the matching work
 * order row. CreateTable appends the statement to the caller's list. InitializeData and Update1
 * are empty, so they add no rows and no SQL.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldOperationFertilizer_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperationFertilizer_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldoperationid, fertilizerid and fieldworkorderfertilizerid are NOT NULL, so each
			// insert must give all three GUIDs. rate and sortorder fall back to 0, and rateunit
			// falls back to NULL. The table has no total quantity columns.
			ChangesToMake.Add("CREATE TABLE fieldoperationfertilizers" +
												"(" +
													"fieldoperationfertilizerid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fieldoperationid GUID NOT NULL," +
													"fertilizerid GUID NOT NULL," +
                          "fieldworkorderfertilizerid GUID NOT NULL," +
                          "rate REAL DEFAULT 0.0," +
                          "rateunit Text," +
                          "sortorder INTEGER default 0," +
													"CONSTRAINT fieldoperationfertilizers_pkey PRIMARY KEY (fieldoperationfertilizerid)" +
												");");
		}

		//======================================================================================================
		// This initializes the table.  There is no default data.
		//======================================================================================================
		public static void InitializeData( DBInfo dbinfo )
		{
		}
    //======================================================================================================
    // This update has no changes to make.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
    }

    #endregion
  }
	#endregion
}
