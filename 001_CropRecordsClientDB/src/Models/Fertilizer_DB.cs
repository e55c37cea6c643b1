/*
 * Builds the SQL that creates the fertilizers table, plus four UpdateN steps that add columns to
 * older copies of it. It also queues fresh fertilizer downloads for a device. The create and
 * update methods only append to the caller's ChangesToMake list, and every column that Update1 to
 * Update4 add is already in CreateTable. ReDownloadData saves one request at a queue sequence
 * given by the caller and leaves earlier requests alone. ReDownloadDataFromBeginning first deletes
 * the device's "fertilizer" requests, then saves one with QueueSeq "0".
 */
using System.Collections.Generic;
using CropRecordsClientDB.Models;

namespace CropRecordsClientDB.Models
{
  #region Class Definitions

	/// <summary>
	/// This class creates the Fertilizer_DB table in the client SQLite database.
	/// </summary>
	public static class Fertilizer_DB
	{
		#region Methods
    //======================================================================================================
    // This creates the table.
    //======================================================================================================
    public static void CreateTable( List<string> ChangesToMake )
		{
			// n, p, k and s get INTEGER affinity and the trace elements cu through ca get REAL
			// affinity. Every numeric column defaults to 0, defaultunitsmetric defaults to '', and
			// the other text columns default to NULL.
			ChangesToMake.Add("CREATE TABLE fertilizers" +
												"(" +
                        "fertilizerid GUID NOT NULL," +
                        "deleted INTEGER DEFAULT 0," +
                        "obsolete INTEGER DEFAULT 0," +
                        "fertilizer Text," +
                        "description Text," +
                        "n integer DEFAULT 0," +
                        "p integer DEFAULT 0," +
                        "k integer DEFAULT 0," +
                        "s integer DEFAULT 0," +
                        "cu REAL DEFAULT 0," +
                        "b REAL DEFAULT 0," +
                        "zn REAL DEFAULT 0," +
                        "mn REAL DEFAULT 0," +
                        "fe REAL DEFAULT 0," +
                        "mg REAL DEFAULT 0," +
                        "ca REAL DEFAULT 0," +
                        "gallonsuspertonne REAL DEFAULT 0.0," +
                        "liquid INTEGER DEFAULT 0," +
                        "coldescline1 Text," +
                        "coldescline2 Text," +
                        "defaultunits Text," +
                        "defaultunitsmetric Text default ''," +
                        "vrshortname Text," +
                        "packaging Text," +
                        "CONSTRAINT fertilizers_pkey PRIMARY KEY (fertilizerid)" +
                        ");");
		}

    //======================================================================================================
    // This initializes the table.  There is no default data.
    //======================================================================================================
    public static void InitializeData(DBInfo dbinfo) {
    }
    //======================================================================================================
    // This adds the liquid column.
    //======================================================================================================
    public static void Update1( List<string> ChangesToMake )
    {
      // This ALTER gives no DEFAULT, so rows already in the table read NULL for liquid until the
      // UPDATE below sets it.
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN liquid integer");
      // This must follow the ALTER, because an UPDATE that names a missing column fails. It sets
      // liquid to 0 on every row, the same value CreateTable gives new rows.
      ChangesToMake.Add("UPDATE fertilizers SET liquid=0");
    }
    //======================================================================================================
    // This adds the new columns (coldescline1, coldescline2, defaultunits, and vrshortname).
    //======================================================================================================
    public static void Update2(List<string> ChangesToMake) {
      // SQLite refuses ADD COLUMN for a name the table already has, so Update2 expects a table
      // that lacks all four of these columns.
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN coldescline1 Text");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN coldescline2 Text");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN defaultunits Text");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN vrshortname Text");
      // One UPDATE after all four ALTERs turns their NULLs into empty strings in a single pass
      // over the table.
      ChangesToMake.Add("UPDATE fertilizers SET coldescline1='',coldescline2='',defaultunits='',vrshortname=''");
    }
    //======================================================================================================
    // This adds the new columns (cu, b, zn, mn, fe, mg, ca, and packaging).
    //======================================================================================================
    public static void Update3(List<string> ChangesToMake) {
      // The seven trace-element columns are added as Real without CreateTable's DEFAULT 0, so
      // existing rows start with NULL in each of them.
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN cu Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN b Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN zn Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN mn Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN fe Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN mg Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN ca Real");
      ChangesToMake.Add("ALTER TABLE fertilizers ADD COLUMN packaging Text");
      // Sets the seven numbers to 0 and packaging to '' on every row, which matches the values
      // CreateTable gives those columns.
      ChangesToMake.Add("UPDATE fertilizers SET cu=0,b=0,zn=0,mn=0,fe=0,mg=0,ca=0,packaging=''");
    }
    //======================================================================================================
    // This adds the defaultunitsmetric column.
    //======================================================================================================
    public static void Update4(List<string> ChangesToMake) {
      // This ALTER carries its own default, so existing rows receive '' with no separate UPDATE.
      ChangesToMake.Add($"ALTER TABLE fertilizers ADD COLUMN defaultunitsmetric TEXT default ''");
    }
    /// <summary>
    /// This does a Resend on the fertilizers.
    /// </summary>
    public static void ReDownloadData( ClientDeviceUser clientDeviceUser, string queueSeq ) {
      // No delete comes first, so any earlier fertilizer requests for the device stay and this one
      // is saved alongside them.
      TableDataRequest clientdevicerequest = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType = "fertilizer";
      // queueSeq is stored exactly as the caller gave it; nothing here checks it for null or for
      // its format.
      clientdevicerequest.QueueSeq = queueSeq;
      clientdevicerequest.Errors = false;
      clientdevicerequest.Save();
    }
    /// <summary>
    /// This does a Resend on all fertilizers from the beginning.  This would be for the cloud only.
    /// </summary>
    public static void ReDownloadDataFromBeginning( ClientDeviceUser clientDeviceUser ) {
      // This deletes before saving. The delete gets the same "fertilizer" type and device ID that
      // the new request carries, so it cannot remove a request saved afterwards.
      TableDataRequest_Manager.DeleteAllRequestsOfType( clientDeviceUser.LoginDBInfo, "fertilizer", clientDeviceUser.ClientDeviceID );

      // Force a resend.
      TableDataRequest clientdevicerequest          = new TableDataRequest( clientDeviceUser.LoginDBInfo );
      clientdevicerequest.ClientDeviceID            = clientDeviceUser.ClientDeviceID;
      clientdevicerequest.ObjectType                = "fertilizer";
      // This is fixed at "0", where ReDownloadData takes the sequence from its caller.
      clientdevicerequest.QueueSeq                  = "0";
      clientdevicerequest.Errors                    = false;
      clientdevicerequest.Save();
    }

    #endregion
  }
  #endregion
}
