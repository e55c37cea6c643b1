/*
 * Supplies the CREATE TABLE statement for fieldworkorderfertilizers, which lists a fertilizer for
 * a field work order with its planned rate, total quantity and their unit strings. CreateTable
 * appends the statement to the caller's list. InitializeData and Update1 have empty bodies, so
 * they add no rows and no SQL.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkOrderFertilizer_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkOrderFertilizer_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldworkorderid and fertilizerid must both be given. rate, totalquantityofproduct
			// and sortorder default to 0, and rateunit and totalquantityunit default to NULL. The
			// same fertilizer may appear in more than one row for a work order.
			ChangesToMake.Add("CREATE TABLE fieldworkorderfertilizers" +
												"(" +
													"fieldworkorderfertilizerid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fieldworkorderid GUID NOT NULL," +
													"fertilizerid GUID NOT NULL," +
                          "rate REAL DEFAULT 0.0," +
                          "rateunit Text," +
                          "totalquantityofproduct REAL DEFAULT 0.0," +
                          "totalquantityunit Text," +
                          "sortorder INTEGER default 0," +
													"CONSTRAINT fieldworkorderfertilizers_pkey PRIMARY KEY (fieldworkorderfertilizerid)" +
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
