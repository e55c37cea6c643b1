using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkType_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkType_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// description uses NOCASE, so lookups and sorting ignore ASCII case. obsolete rows
			// stay in the table and are only flagged.
			ChangesToMake.Add("CREATE TABLE fieldworktypes" +
												"(" +
												"fieldworktypeid GUID NOT NULL," +
												"sortorder integer DEFAULT 0," +
												"deleted INTEGER DEFAULT 0," +
												"obsolete INTEGER DEFAULT 0," +
												"description Text COLLATE NOCASE," +
												"CONSTRAINT fieldworktypes_pkey PRIMARY KEY (fieldworktypeid)" +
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
