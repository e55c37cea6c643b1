/*
 * Creates and migrates the fieldoperations table and queues a full download of field operations
 * for a device. A field operation row refers to a crop planting, a field work order, a farm
 * contact, a field and a field region. CreateTable and Update1 only append SQL to the caller's
 * list, and InitializeData adds nothing. ReDownloadData always saves a request with QueueSeq "0"
 * and does not delete earlier requests first.
 */
using System.Collections.Generic;
using CropRecordsClientDB.Models;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the FieldOperation_DB table in the client SQLite database.
	/// </summary>
	public static class FieldOperation_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// All five foreign GUIDs are NOT NULL, so an insert must supply each one.
			// starttimestamp and endtimestamp are INTEGER values defaulting to 0, acres defaults
			// to 0.0, and notes and fieldoperationsubtype default to NULL.
			ChangesToMake.Add("CREATE TABLE fieldoperations" +
                        "(" +
                          "fieldoperationid GUID NOT NULL," +
                          "deleted INTEGER DEFAULT 0," +
                          "cropplantingid GUID NOT NULL," +
                          "notes Text," +
                          "fieldworkorderid GUID NOT NULL," +
                          "acres REAL DEFAULT 0.0," +
                          "starttimestamp INTEGER DEFAULT 0," +
                          "endtimestamp INTEGER DEFAULT 0," +
                          "farmcontactid GUID NOT NULL," +
                          "fieldid GUID NOT NULL," +
                          "fieldregionid GUID NOT NULL," +
                          "fieldoperationsubtype Text," +
                          "CONSTRAINT fieldoperations_pkey PRIMARY KEY (fieldoperationid)" +
                        ");");
		}

    //======================================================================================================
    // This initializes the table.  There is no default data.
    //======================================================================================================
    public static void InitializeData(DBInfo dbinfo) {
    }
    /// <summary>
    /// This does a Resend on the fieldoperations.
    /// </summary>
    public static void ReDownloadData( ClientDeviceUser clientDeviceUser ) {
      // The request is built on the user's LoginDBInfo and tagged with the user's ClientDeviceID.
      TableDataRequest clientdevicerequest = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType = "fieldoperation";
      // QueueSeq is always "0" here; no overload takes a caller's value, as there is for
      // fieldworkorder.
      clientdevicerequest.QueueSeq = "0";
      clientdevicerequest.Errors = false;
      // Nothing is deleted before this save, so any earlier fieldoperation request for the device
      // remains.
      clientdevicerequest.Save();
    }
    //======================================================================================================
    // This adds the fieldoperationsubtype column.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // The added column has no default, so older rows read NULL. New rows that omit it also get
      // NULL, since CreateTable gives it no default either.
      ChangesToMake.Add( "ALTER TABLE fieldoperations ADD COLUMN fieldoperationsubtype Text" );
      // Sets fieldoperationsubtype to '' on every row that exists when it runs, which includes
      // rows written before the column was added.
      ChangesToMake.Add( "UPDATE fieldoperations SET  fieldoperationsubtype=''" );
    }

    #endregion
  }
  #endregion
}
