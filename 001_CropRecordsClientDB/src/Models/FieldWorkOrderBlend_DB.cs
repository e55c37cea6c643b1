/*
 * Supplies the CREATE TABLE statement for fieldworkorderblends, which lists a blend for a field
 * work order with its planned rate and total quantity and their unit strings. CreateTable appends
 * the statement to the caller's list. InitializeData and Update1 have empty bodies, so they add no
 * rows and no SQL.
 */
namespace CropRecordsClientDB.Models
{
  #region Using Directives

  using System.Collections.Generic;

  #endregion

	#region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkOrderBlend_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkOrderBlend_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldworkorderid and blendid are NOT NULL. The numeric columns default to 0, and the
			// unit columns default to NULL. Nothing prevents two rows from giving the same blend
			// to one work order.
			ChangesToMake.Add("CREATE TABLE fieldworkorderblends" +
												"(" +
													"fieldworkorderblendid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fieldworkorderid GUID NOT NULL," +
													"blendid GUID NOT NULL," +
                          "rate REAL DEFAULT 0.0," +
                          "rateunit Text," +
                          "totalquantityofproduct REAL DEFAULT 0.0," +
                          "totalquantityunit Text," +
                          "sortorder INTEGER default 0," +
													"CONSTRAINT fieldworkorderblends_pkey PRIMARY KEY (fieldworkorderblendid)" +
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
