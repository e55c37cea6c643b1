/*
 * Builds the SQL that creates and migrates the fertilityplancropplantingblends table in the client
 * SQLite database, but runs none of it. CreateTable, Update1 and Update2 each append statements to
 * the caller's ChangesToMake list, so the caller decides when they execute and in what order.
 * InitializeData adds no rows. Each row ties a blend and a fertilizer to a fertility plan crop
 * planting record, with a rate, a total quantity and their unit strings.
 */
namespace CropRecordsClientDB.Models
{
  #region Using Directives

  using System.Collections.Generic;

  #endregion

	#region Class Definitions

	/// <summary>
	/// This class creates the FertilityPlanCropPlantingBlend_DB table in the client SQLite database.
	/// </summary>
	public static class FertilityPlanCropPlantingBlend_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// The key is the GUID in fertilityplancropplantingblendid. When an insert leaves out
			// deleted, rate, totalquantityofproduct or sortorder, each falls back to 0, and the
			// text columns fall back to NULL.
			ChangesToMake.Add("CREATE TABLE fertilityplancropplantingblends" +
												"(" +
													"fertilityplancropplantingblendid GUID NOT NULL," +
													"deleted INTEGER DEFAULT 0," +
													"fertilityplancropplantingid GUID NOT NULL," +
													"blendid GUID NOT NULL," +
													"fertilizerid GUID NOT NULL," +
													"applicationperiod Text," +
													"rate REAL DEFAULT 0.0," +
													"rateunit Text," +
													"totalquantityofproduct REAL DEFAULT 0.0," +
													"totalquantityunit Text," +
													"sortorder INTEGER default 0," +
													"CONSTRAINT fertilityplancropplantingblends_pkey PRIMARY KEY (fertilityplancropplantingblendid)" +
												");");
		}

		//======================================================================================================
		// This initializes the table.  There is no default data.
		//======================================================================================================
		public static void InitializeData( DBInfo dbinfo )
		{
		}
    //======================================================================================================
    // This adds the fertilizerid and applicationperiod columns.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // SQLite rejects ADD COLUMN with NOT NULL unless the column has a non-NULL default, so this
      // ALTER cannot carry CreateTable's NOT NULL on fertilizerid. Existing rows hold NULL in both
      // new columns until the UPDATE below runs.
      ChangesToMake.Add( "ALTER TABLE fertilityplancropplantingblends ADD COLUMN fertilizerid GUID" );
      ChangesToMake.Add( "ALTER TABLE fertilityplancropplantingblends ADD COLUMN applicationperiod Text" );
      // This must run after both ALTERs because it names both columns. With no WHERE clause it
      // sets fertilizerid to one fixed GUID and applicationperiod to '' on every row.
      ChangesToMake.Add( "UPDATE fertilityplancropplantingblends SET fertilizerid='00000000-0000-0000-0000-000000000000', applicationperiod=''" );
    }
    //======================================================================================================
    // This creates the index in the table.
    //======================================================================================================
    public static void Update2( List<string> ChangesToMake )
    {
      // IF NOT EXISTS lets this statement be queued again without an error. Because the parent id
      // leads the index, it also serves lookups by fertilityplancropplantingid alone, and the
      // second column lets the same lookup skip rows by deleted.
      ChangesToMake.Add( $"CREATE INDEX IF NOT EXISTS fertilityplancropplantingblends_id_deleted_index ON fertilityplancropplantingblends(fertilityplancropplantingid, deleted);" );
    }

    #endregion
  }
  #endregion
}
