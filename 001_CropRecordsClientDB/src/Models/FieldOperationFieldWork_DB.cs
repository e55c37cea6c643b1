using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldOperationFieldWork_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperationFieldWork_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldworkorderfieldworkid links each operation's field work back to the planned
			// entry on the work order.
			ChangesToMake.Add("CREATE TABLE fieldoperationfieldworks" +
												"(" +
													"fieldoperationfieldworkid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fieldoperationid GUID NOT NULL," +
													"notes Text," +
													"fieldworktype Text," +
													"fieldworkorderfieldworkid GUID NOT NULL," +
													"CONSTRAINT fieldoperationfieldworks_pkey PRIMARY KEY (fieldoperationfieldworkid)" +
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
