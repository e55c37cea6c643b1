/*
 * Creates the fieldoperationmappingdata table and queues downloads of its rows for a device.
 * CreateTable appends SQL to the caller's list, and InitializeData and Update1 add nothing.
 * ReDownloadData saves one TableDataRequest for the type "fieldoperationmappingdata" at the
 * caller's queueSeq and leaves existing requests in place.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldOperationMappingData_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperationMappingData_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// Keyed by fieldoperationid, so a field operation has at most one mapping row. Both
			// text columns have no default and stay NULL when an insert omits them.
			ChangesToMake.Add("CREATE TABLE fieldoperationmappingdata" +
												"(" +
												"fieldoperationid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "lorbebexname Text," +
                        "elevationsource Text," +
                        "CONSTRAINT fieldoperationmappingdata_pkey PRIMARY KEY (fieldoperationid)" +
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
    /// <summary>
    /// This does a resend on the FieldOperationMappingData_DB
    /// </summary>
    public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
    {
      // The request is built on the user's LoginDBInfo and gets the user's ClientDeviceID, so one
      // call covers one device.
      TableDataRequest clientdevicerequest              = new TableDataRequest(clientDeviceUser.LoginDBInfo);
      clientdevicerequest.ClientDeviceID                = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType                    = "fieldoperationmappingdata";
      // queueSeq passes through unchanged; unlike the fixed "0" used elsewhere, the caller picks
      // where the resend starts.
      clientdevicerequest.QueueSeq                      = queueSeq;
      clientdevicerequest.Errors                        = false;
      clientdevicerequest.Save();
    }

    #endregion
  }
	#endregion
}
