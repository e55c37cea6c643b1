/*
 * Defines and migrates the fertilityplans table, and can queue a fresh download of fertility plans
 * for one device. CreateTable and Update1 only add SQL text to the caller's list. ReDownloadData
 * works through TableDataRequest_Manager and TableDataRequest instead, on the login DBInfo held by
 * the ClientDeviceUser. It deletes older "fertilityplan" requests for the device first and saves
 * the new request last.
 */
using System.Collections.Generic;
using CropRecordsClientDB.Models;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FertilityPlan_DB table in the client SQLite database.
	/// </summary>
	public static class FertilityPlan_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
		public static void CreateTable( List<string> ChangesToMake )
		{
			// A new row that omits pricelistid gets the same fixed GUID that Update1 writes into
			// older rows, so tables built either way hold one value. cropyear and datecreated are
			// integers that default to 0.
			ChangesToMake.Add("CREATE TABLE fertilityplans" +
                        "(" +
                          "fertilityplanid GUID NOT NULL," +
                          "deleted INTEGER DEFAULT 0," +
                          "farmid GUID NOT NULL," +
                          "farmcontactid GUID NOT NULL," +
                          "description Text," +
                          "cropyear integer DEFAULT 0," +
                          "datecreated INTEGER DEFAULT 0," +
                          "fertilityplantitle Text," +
                          "pricelistid GUID DEFAULT '00000000-0000-0000-0000-000000000000'," +
                          "CONSTRAINT fertilityplans_pkey PRIMARY KEY (fertilityplanid)" +
                        ");");
		}

    //======================================================================================================
    // This initializes the table.  There is no default data.
    //======================================================================================================
    public static void InitializeData(DBInfo dbinfo) {
    }
    //======================================================================================================
    // This adds the pricelistid column.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // Because this ALTER gives a DEFAULT, SQLite already fills every existing row with that GUID
      // when the column is added.
      ChangesToMake.Add( "ALTER TABLE fertilityplans ADD COLUMN pricelistid GUID DEFAULT '00000000-0000-0000-0000-000000000000'" );
      // With no WHERE clause this writes the same GUID to every row again, including any row whose
      // pricelistid was set before this statement ran.
      ChangesToMake.Add( "UPDATE fertilityplans SET pricelistid='00000000-0000-0000-0000-000000000000'" );
    }
    /// <summary>
    /// This does a Resend on the FertilityPlan_DB.
    /// </summary>
    public static void ReDownloadData( ClientDeviceUser clientDeviceUser ) {
      // The delete runs before anything is saved and gets the same object type and device ID that
      // the new request carries below.
      TableDataRequest_Manager.DeleteAllRequestsOfType( clientDeviceUser.LoginDBInfo, "fertilityplan", clientDeviceUser.ClientDeviceID );

      TableDataRequest clientdevicerequest = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType = "fertilityplan";
      // Here QueueSeq is always "0" rather than a value from the caller, unlike the ReDownloadData
      // overloads in this folder that take queueSeq.
      clientdevicerequest.QueueSeq = "0";
      clientdevicerequest.Errors = false;
      clientdevicerequest.Save();
    }

    #endregion
  }
  #endregion
}
