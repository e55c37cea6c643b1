/*
 * Supplies the CREATE TABLE statement for fertilityplanfieldworkorders, a link table that pairs a
 * fertility plan with a field work order by GUID. CreateTable appends that statement to the
 * caller's list. InitializeData and Update1 have empty bodies, so they add no rows and no SQL.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FertilityPlanFieldWorkOrder_DB table in the client SQLite database.
	/// </summary>
	public static class FertilityPlanFieldWorkOrder_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// Both foreign GUIDs are NOT NULL. The primary key covers only
			// fertilityplanfieldworkorderid, so the same plan and work order pair may appear in
			// several rows if each has its own id. deleted and sortorder default to 0.
			ChangesToMake.Add("CREATE TABLE fertilityplanfieldworkorders" +
												"(" +
												"fertilityplanfieldworkorderid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "fertilityplanid GUID NOT NULL," +
                        "fieldworkorderid GUID NOT NULL," +
                        "sortorder integer DEFAULT 0," +
                        "CONSTRAINT fertilityplanfieldworkorders_pkey PRIMARY KEY (fertilityplanfieldworkorderid)" +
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
