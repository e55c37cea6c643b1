/*
 * Creates and migrates the fieldworkorders table and queues downloads of work orders for a device.
 * Each row holds approval, completion and cancellation flags, a time window, and a set of
 * is...workorder flags for the kinds of work. CreateTable and Update1 to Update3 only append SQL
 * to the caller's list, and every column the updates add is also in CreateTable. The two
 * ReDownloadData overloads differ only in QueueSeq: one fixes it at "0", the other takes it from
 * the caller. Neither deletes earlier requests.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldWorkOrder_DB table in the client SQLite database.
	/// </summary>
	public static class FieldWorkOrder_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// All flag, date and window columns are INTEGER with default 0, and acres defaults to
			// 0.0. The seven GUID columns are NOT NULL, including companyid and
			// workordersubtypeid1, so a new row must supply them. fieldworkorderwindow, notes,
			// description, season and workordersubtype default to NULL.
			ChangesToMake.Add("CREATE TABLE fieldworkorders" +
                        "(" +
                          "fieldworkorderid GUID NOT NULL," +
                          "deleted INTEGER DEFAULT 0," +
                          "cropplantingid GUID NOT NULL," +
                          "farmcontactid GUID NOT NULL," +
                          "workorderdate INTEGER DEFAULT 0," +
                          "approvedbyconsultant INTEGER DEFAULT 0," +
                          "approvedbyfarmer INTEGER DEFAULT 0," +
                          "completed INTEGER DEFAULT 0," +
                          "completedwithchanges INTEGER DEFAULT 0," +
                          "cancelledbyconsultant INTEGER DEFAULT 0," +
                          "cancelledbyfarmer INTEGER DEFAULT 0," +
                          "windowstart INTEGER DEFAULT 0," +
                          "windowend INTEGER DEFAULT 0," +
                          "fieldworkorderwindow Text," +
                          "notes Text," +
                          "description Text," +
                          "acres REAL DEFAULT 0.0," +
                          "isfertilizerworkorder INTEGER DEFAULT 0," +
                          "isseedworkorder INTEGER DEFAULT 0," +
                          "isfieldworkworkorder INTEGER DEFAULT 0," +
                          "isvariablerateworkorder INTEGER DEFAULT 0," +
                          "issprayworkorder INTEGER DEFAULT 0," +
                          "isharvestworkorder INTEGER DEFAULT 0," +
                          "issoiltestworkorder INTEGER DEFAULT 0," +
                          "isweedobservationworkorder INTEGER DEFAULT 0," +
                          "fieldid GUID NOT NULL," +
                          "fieldregionid GUID NOT NULL," +
                          "ismappingworkorder INTEGER DEFAULT 0," +
                          "isreportingworkorder INTEGER DEFAULT 0," +
                          "season Text," +
                          "workordersubtype Text," +
                          "companyid GUID NOT NULL," +
                          "workordersubtypeid1 GUID NOT NULL," +
                          "isswatmapsworkorder INTEGER DEFAULT 0," +
                          "isgroundtruthworkorder INTEGER DEFAULT 0," +
                          "CONSTRAINT fieldworkorders_pkey PRIMARY KEY (fieldworkorderid)" +
                        ");");
		}

    //======================================================================================================
    // This initializes the table.  There is no default data.
    //======================================================================================================
    public static void InitializeData(DBInfo dbinfo) {
    }
    /// <summary>
    /// This does a Resend on the fieldworkorders.
    /// </summary>
    public static void ReDownloadData( ClientDeviceUser clientDeviceUser ) {
      // This overload always starts at QueueSeq "0"; the overload below takes the sequence from
      // its caller.
      TableDataRequest clientdevicerequest = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType = "fieldworkorder";
      clientdevicerequest.QueueSeq = "0";
      clientdevicerequest.Errors = false;
      // This saves a new request without removing any earlier fieldworkorder request for the
      // device.
      clientdevicerequest.Save();
    }
    /// <summary>
    /// This does a resend on the fieldworkorders.
    /// </summary>
    public static void ReDownloadData( ClientDeviceUser clientDeviceUser, string queueSeq ) {
      // This overload matches the other except that it uses the caller's queueSeq. Both keep
      // existing requests in place.
      TableDataRequest clientdevicerequest          = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID            = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType                = "fieldworkorder";
      // The caller's queueSeq is stored unchanged, so its format is the caller's responsibility.
      clientdevicerequest.QueueSeq                  = queueSeq;
      clientdevicerequest.Errors                    = false;
      clientdevicerequest.Save();
    }
    //======================================================================================================
    // This creates the new columns ismappingworkorder, isreportingworkorder, season and workordersubtype.
    //======================================================================================================
    public static void Update1(List<string> ChangesToMake) {
      // The two flag ALTERs carry DEFAULT 0, so existing rows already read 0 for them. season and
      // workordersubtype have no default and start as NULL.
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN ismappingworkorder INTEGER DEFAULT 0");
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN isreportingworkorder INTEGER DEFAULT 0");
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN season Text");
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN workordersubtype Text");
      // This runs once after all four ALTERs and sets every row: the flags to 0 again and the two
      // text columns to ''.
      ChangesToMake.Add("UPDATE fieldworkorders SET ismappingworkorder=0,isreportingworkorder=0, season='',workordersubtype=''");
    }
    //======================================================================================================
    // This creates the new columns.
    //======================================================================================================
    public static void Update2(List<string> ChangesToMake) {
      // SQLite rejects ADD COLUMN with NOT NULL unless a non-NULL default is given, so these two
      // are added as plain GUID columns, unlike in CreateTable.
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN companyid GUID");
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN workordersubtypeid1 GUID");
      // This gives every existing row one fixed GUID in both columns, so no row is left with NULL
      // after the update.
      ChangesToMake.Add("UPDATE fieldworkorders SET companyid='00000000-0000-0000-0000-000000000000',workordersubtypeid1='00000000-0000-0000-0000-000000000000'");
    }
    //======================================================================================================
    // This creates the new columns.
    //======================================================================================================
    public static void Update3(List<string> ChangesToMake) {
      // Each ALTER includes DEFAULT 0, so rows already present get 0 as the column is added.
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN isswatmapsworkorder INTEGER DEFAULT 0");
      ChangesToMake.Add("ALTER TABLE fieldworkorders ADD COLUMN isgroundtruthworkorder INTEGER DEFAULT 0");
      // With no WHERE clause this sets both flags to 0 on every row, matching what the defaults
      // already put there.
      ChangesToMake.Add("UPDATE fieldworkorders SET isswatmapsworkorder=0,isgroundtruthworkorder=0");
    }

    #endregion
  }
  #endregion
}
