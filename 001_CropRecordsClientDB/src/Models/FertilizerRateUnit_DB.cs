using System.Collections.Generic;
using CropRecordsClientDB.Models;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FertilizerRateUnit_DB table in the client SQLite database.
	/// </summary>
	public static class FertilizerRateUnit_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// COLLATE NOCASE makes comparisons and sorting on these text columns ignore ASCII
			// case, so "Lb" and "lb" match.
			ChangesToMake.Add("CREATE TABLE fertilizerrateunits" +
												"(" +
												"fertilizerrateunitid GUID NOT NULL," +
                        "deleted INTEGER default 0," +
												"fertilizerrateunit Text COLLATE NOCASE," +
												"unitof Text COLLATE NOCASE," +
												"unitper Text COLLATE NOCASE," +
                        "sortorder INTEGER default 0," +
                        "measurementsystem TEXT default ''," +
                        "CONSTRAINT fertilizerrateunits_pkey PRIMARY KEY (fertilizerrateunitid)" +
												");");
		}

		//======================================================================================================
		// This initializes the table.  There is no default data.
		//======================================================================================================
		public static void InitializeData( DBInfo dbinfo )
		{
		}
    //======================================================================================================
    // This adds the measurementsystem column.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // Unlike the other upgrades, this needs no backfill UPDATE. The '' default applies to
      // existing rows as well, because ADD COLUMN with a constant default fills them.
      ChangesToMake.Add( $"ALTER TABLE fertilizerrateunits ADD COLUMN measurementsystem TEXT default ''" );
    }
    /// <summary>
    /// This does a Resend on all fertilizer rate units from the beginning.  This would be for the cloud only.
    /// </summary>
    public static void ReDownloadDataFromBeginning( ClientDeviceUser clientDeviceUser ) {
      // Removes this device's queued fertilizerrateunit requests before adding the new one, so
      // requests do not pile up.
      TableDataRequest_Manager.DeleteAllRequestsOfType( clientDeviceUser.LoginDBInfo, "fertilizerrateunit", clientDeviceUser.ClientDeviceID );

      // Force a resend.
      TableDataRequest clientdevicerequest          = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID            = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType                = "fertilizerrateunit";
      // "0" requests every rate unit from the beginning.
      clientdevicerequest.QueueSeq                  = "0";
      clientdevicerequest.Errors                    = false;
      clientdevicerequest.Save();
    }

    #endregion
  }
	#endregion
}
