using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkOrderPriority_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkOrderPriority_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// Keyed by fieldworkorderid, so each work order has at most one priority row.
			ChangesToMake.Add("CREATE TABLE fieldworkorderpriorities" +
												"(" +
												"fieldworkorderid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "priority INTEGER default 0," +
                        "sortorder INTEGER default 0," +
                        "prioritydescription Text," +
                        "CONSTRAINT fieldworkorderpriorities_pkey PRIMARY KEY (fieldworkorderid)" +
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
