/*
 * Creates the fieldoperationgroundtruthdata table and queues downloads of its rows for a device.
 * CreateTable appends SQL to the caller's list, and InitializeData and Update1 do nothing.
 * ReDownloadData saves one TableDataRequest for the type "fieldoperationgroundtruthdata" at the
 * caller's queueSeq, without first removing earlier requests.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldOperationGroundTruthData_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperationGroundTruthData_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// fieldoperationid is the primary key, so each field operation has at most one row
			// here. selectedmapfilesynctopichistoryid defaults to a fixed GUID, and selectedmap
			// and percentcorrect default to ''. percentcorrect is stored as TEXT, not as a number.
			ChangesToMake.Add("CREATE TABLE fieldoperationgroundtruthdata" +
												"(" +
												"fieldoperationid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "selectedmapfilesynctopichistoryid GUID DEFAULT '00000000-0000-0000-0000-000000000000'," +
                        "selectedmap TEXT DEFAULT ''," +
                        "percentcorrect TEXT DEFAULT ''," +
                        "CONSTRAINT fieldoperationgroundtruthdata_pkey PRIMARY KEY (fieldoperationid)" +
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
    /// This does a resend on the FieldOperationGroundTruthData_DB
    /// </summary>
    public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq)
    {
      // The request is built on the user's LoginDBInfo, not on a DBInfo passed in by the caller.
      TableDataRequest clientdevicerequest              = new TableDataRequest(clientDeviceUser.LoginDBInfo);
      clientdevicerequest.ClientDeviceID                = clientDeviceUser.ClientDeviceID;
      // Here the object type string is the table name itself, while the fieldoperation and
      // fieldworkorder requests in this folder use names without the trailing s.
      clientdevicerequest.ObjectType                    = "fieldoperationgroundtruthdata";
      clientdevicerequest.QueueSeq                      = queueSeq;
      clientdevicerequest.Errors                        = false;
      // No earlier request of this type is deleted before this save.
      clientdevicerequest.Save();
    }

    #endregion
  }
	#endregion
}
