/*
 * Creates the fieldworkorderroles table, which assigns a farm contact a role on a field work
 * order, and queues downloads of those rows for a device. CreateTable appends SQL to the caller's
 * list, and InitializeData and Update1 add nothing. ReDownloadData saves one TableDataRequest for
 * "fieldworkorderrole" at the caller's queueSeq and does not delete older requests.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkOrderRole_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkOrderRole_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldworkorderid and farmcontactid are NOT NULL, and role defaults to ''. Only
			// fieldworkorderroleid is unique, so one contact can hold several roles on the same
			// work order. deleted comes after the foreign keys here, which changes the column
			// order seen by SELECT *.
			ChangesToMake.Add("CREATE TABLE fieldworkorderroles" +
                        "(" +
                          "fieldworkorderroleid GUID NOT NULL," +
                          "fieldworkorderid GUID NOT NULL," +
                          "farmcontactid GUID NOT NULL," +
                          "deleted INTEGER DEFAULT 0," +
                          "role Text default ''," +
                          "CONSTRAINT fieldworkorderroles_pkey PRIMARY KEY (fieldworkorderroleid)" +
                        ");");
		}

    //======================================================================================================
    // This initializes the table.  There is no default data.
    //======================================================================================================
    public static void InitializeData(DBInfo dbinfo) {
    }
    //======================================================================================================
    // This update has no changes to make.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
    }
    /// <summary>
    /// This does a resend on the fieldworkorderroles
    /// </summary>
    public static void ReDownloadData( ClientDeviceUser clientDeviceUser, string queueSeq ) {
      // The request is built on the user's LoginDBInfo and gets the user's ClientDeviceID.
      TableDataRequest clientdevicerequest          = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID            = clientDeviceUser.ClientDeviceID;
      // The singular "fieldworkorderrole" names the type of the request, not the table.
      clientdevicerequest.ObjectType                = "fieldworkorderrole";
      // The caller's queueSeq is stored as given, with no check for null or format.
      clientdevicerequest.QueueSeq                  = queueSeq;
      clientdevicerequest.Errors                    = false;
      clientdevicerequest.Save();
    }

    #endregion
  }
	#endregion
}
