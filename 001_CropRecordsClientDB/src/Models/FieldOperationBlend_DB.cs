/*
 * Supplies the CREATE TABLE statement for fieldoperationblends, which records a blend and its rate
 * for a field operation and holds a fieldworkorderblendid for the matching work order row.
 * CreateTable appends the statement to the caller's list. InitializeData and Update1 are empty, so
 * they add no rows and no SQL.
 */
namespace CropRecordsClientDB.Models
{
  #region Using Directives

  using System.Collections.Generic;

  #endregion

	#region Class Definitions

	/// <summary>
	/// This class creates the FieldOperationBlend_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperationBlend_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldoperationid, blendid and fieldworkorderblendid are all NOT NULL, so an insert
			// must supply each one. rate and sortorder default to 0 and rateunit to NULL. Unlike
			// fieldworkorderblends, this table has no total quantity columns.
			ChangesToMake.Add("CREATE TABLE fieldoperationblends" +
												"(" +
													"fieldoperationblendid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fieldoperationid GUID NOT NULL," +
													"blendid GUID NOT NULL," +
                          "fieldworkorderblendid GUID NOT NULL," +
                          "rate REAL DEFAULT 0.0," +
                          "rateunit Text," +
                          "sortorder INTEGER default 0," +
													"CONSTRAINT fieldoperationblends_pkey PRIMARY KEY (fieldoperationblendid)" +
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
