/*
 * Creates and migrates the fieldoperationswatmapsdata table and queues downloads of its rows for a
 * device. CreateTable and Update1 append SQL to the caller's list, and InitializeData adds no
 * rows. ReDownloadData saves one TableDataRequest for the type "fieldoperationswatmapsdata" at the
 * caller's queueSeq, with no delete beforehand.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldOperationSwatMapsData_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperationSwatMapsData_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldoperationid is the primary key, so each field operation has at most one row of
			// acre figures. All four acre columns are REAL and default to 0.0, so an insert that
			// sets only previousacres leaves the other three at 0.0.
			ChangesToMake.Add("CREATE TABLE fieldoperationswatmapsdata" +
												"(" +
												"fieldoperationid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "previousacres REAL DEFAULT 0.0," +
                        "newacres REAL DEFAULT 0.0," +
                        "billableacres REAL DEFAULT 0.0," +
                        "demoacres REAL DEFAULT 0.0," +
                        "CONSTRAINT fieldoperationswatmapsdata_pkey PRIMARY KEY (fieldoperationid)" +
												");");
		}

		//======================================================================================================
		// This initializes the table.  There is no default data.
		//======================================================================================================
		public static void InitializeData( DBInfo dbinfo )
		{
		}
    //======================================================================================================
    // This adds the demoacres column.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // Because this ALTER has a DEFAULT, SQLite gives every existing row 0.0 at once, so no
      // UPDATE is needed. The ALTER fails if demoacres already exists.
      ChangesToMake.Add("ALTER TABLE fieldoperationswatmapsdata ADD COLUMN demoacres REAL DEFAULT 0.0");
    }
    /// <summary>
    /// This does a resend on the FieldOperationSwatMapsData_DB
    /// </summary>
    public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
    {
      TableDataRequest clientdevicerequest              = new TableDataRequest(clientDeviceUser.LoginDBInfo);
      clientdevicerequest.ClientDeviceID                = clientDeviceUser.ClientDeviceID;
      // This string selects which data the request covers; it matches the table name exactly.
      clientdevicerequest.ObjectType                    = "fieldoperationswatmapsdata";
      clientdevicerequest.QueueSeq                      = queueSeq;
      clientdevicerequest.Errors                        = false;
      // This saves a new request without deleting older ones for the same type and device.
      clientdevicerequest.Save();
    }

    #endregion
  }
	#endregion
}
