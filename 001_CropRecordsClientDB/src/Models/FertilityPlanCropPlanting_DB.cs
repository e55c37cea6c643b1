/*
 * Produces the SQL that creates the fertilityplancropplantings table, which links a fertility plan
 * to a crop planting by GUID, and the SQL that later indexes it. CreateTable and Update1 append
 * their statements to the caller's list and run nothing; InitializeData adds no rows.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FertilityPlanCropPlanting_DB table in the client SQLite database.
	/// </summary>
	public static class FertilityPlanCropPlanting_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fertilityplanid and cropplantingid are NOT NULL, so every link row must name both
			// sides. No uniqueness covers that pair, so the same plan and planting can be linked
			// by several rows with different ids.
			ChangesToMake.Add("CREATE TABLE fertilityplancropplantings" +
												"(" +
												"fertilityplancropplantingid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "fertilityplanid GUID NOT NULL," +
												"cropplantingid GUID NOT NULL," +
                        "sortorder integer DEFAULT 0," +
												"CONSTRAINT fertilityplancropplantings_pkey PRIMARY KEY (fertilityplancropplantingid)" +
												");");
		}

		//======================================================================================================
		// This initializes the table.  There is no default data.
		//======================================================================================================
		public static void InitializeData( DBInfo dbinfo )
		{
		}
    //======================================================================================================
    // This creates the index in the table.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // Column order decides use: SQLite can search this index on cropplantingid, or on
      // cropplantingid plus fertilityplanid, but not on fertilityplanid alone. Because the row id
      // is the last column, a query on those keys can read the ids from the index itself.
      ChangesToMake.Add( $"CREATE INDEX IF NOT EXISTS fertilityplancropplantings_ids_deleted_index ON fertilityplancropplantings(cropplantingid, fertilityplanid, deleted, fertilityplancropplantingid);" );
    }

    #endregion
  }
	#endregion
}
