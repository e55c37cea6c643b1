using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkOrderFieldWork_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkOrderFieldWork_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// Each row is one field-work entry planned on a work order. fieldworktype is stored as
			// text.
			ChangesToMake.Add("CREATE TABLE fieldworkorderfieldworks" +
												"(" +
													"fieldworkorderfieldworkid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fieldworkorderid GUID NOT NULL," +
													"notes Text," +
                          "description Text," +
													"fieldworktype Text," +
													"CONSTRAINT fieldworkorderfieldworks_pkey PRIMARY KEY (fieldworkorderfieldworkid)" +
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
