/*
 * Maps one row of the insectobservationdetails SQLite table to an object that loads, saves and
 * soft-deletes itself. Load reads every column by ID and turns the stored tick count into a UTC
 * DateTime and the 0/1 integer into Deleted. If no row matches, it blanks the fields but keeps the
 * requested ID. SaveObject gives the object a new Guid only when it has none, checks with a query
 * whether the row already exists, and then calls UpdateSaved or InsertNew. Both of those may call
 * NewRevision before writing, and both raise a change event on DBInfo.CREventSource when one is
 * set. Each database step opens its own connection inside a lock on the DatabaseLocker type.
 */
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB {
  public class InsectObservationDetail : BaseRow, CropRecordsPCL.Models.IInsectObservationDetail {
    /// <summary>
    /// Returns the primary key for the base class, so it is the same Guid used in every WHERE
    /// clause below.
    /// </summary>
    public override Guid RowID() {
      return InsectObservationDetailID;
    }

    public Guid InsectObservationDetailID { get; set; } = Guid.Empty;
    public Guid WeedObservationID { get; set;} = Guid.Empty;
    /// <summary>
    /// New objects are stamped with the UTC time at construction, and Clear restamps them with the
    /// current time.
    /// </summary>
    public DateTime DateCreated { get; set;} = DateTime.UtcNow;
    public string Severity { get; set;} = "";
    public string Distribution { get; set;} = "";
    public string InsectName { get; set;} = "";
    /// <summary>
    /// Builds an empty object without touching the database; a later Save inserts it under a
    /// freshly generated ID.
    /// </summary>
    public InsectObservationDetail(DBInfo dbinfo) {
      init();
      DBInfo = dbinfo;
    }
    /// <summary>
    /// Runs Load straight away. If the row is missing, the fields stay at their defaults but the ID
    /// is kept, so Save inserts under that ID.
    /// </summary>
    public InsectObservationDetail(DBInfo dbinfo, Guid InsectObservationDetailID) {
      init();
      DBInfo = dbinfo;
      Load(InsectObservationDetailID);
    }
    /// <summary>
    /// Sets the table and object names held by BaseRow for this row type.
    /// </summary>
    private void init() {
      TableName = "insectobservationdetails";
      ObjectName = "insectobservationdetail";
    }
    public bool Load(Guid InsectObservationDetailIDToLoad) {
      InsectObservationDetailID = InsectObservationDetailIDToLoad;
      bool success = false;
      // An empty ID skips the query entirely, so Load returns false and the object stays cleared
      // with Guid.Empty.
      if(InsectObservationDetailIDToLoad != Guid.Empty) {
        lock(typeof(DatabaseLocker)) {
          string selectSQL = $"SELECT * FROM insectobservationdetails WHERE insectobservationdetailid=@insectobservationdetailid";
          using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo!.ConnectionString)) {
            myConnection.Open();
            using (SQLiteCommand myCommand = new SQLiteCommand(selectSQL, myConnection)) {
              myCommand.Parameters.AddWithValue("@insectobservationdetailid", InsectObservationDetailIDToLoad);
              using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter myReader = new (myCommand, TimingLogger)) {
                DataTable dt = new DataTable();
                myReader.Fill(dt);
                if(dt is not null && dt.Rows.Count > 0) {
                  DataRow dr = dt.Rows[0];
                  // The unboxing cast needs the GUID column to come back as a Guid, and the column
                  // is declared NOT NULL.
                  WeedObservationID = (Guid) dr["weedobservationid"];
                  // The column stores DateTime.Ticks as a long, and the kind is forced to Utc. For
                  // example, the column default 0 becomes midnight on 0001-01-01 UTC.
                  DateCreated = new DateTime((long) dr["datecreated"], DateTimeKind.Utc);
                  // A NULL text column arrives as DBNull, whose ToString gives an empty string, so
                  // these properties never become null.
                  Severity = dr["severity"].ToString()!;
                  Distribution = dr["distribution"].ToString()!;
                  InsectName = dr["insectname"].ToString()!;
                  // SQLite returns INTEGER values as long. Any nonzero value counts as deleted,
                  // and the column default 0 means not deleted.
                  long l = (long) dr["deleted"];
                  Deleted = (l==0 ? false : true);
                  success = true;
                  ExistsInDatabase = true;
                }
              }
            }
            myConnection.Close();
          }
        }
      }
      // Clear resets the ID to Guid.Empty, so the ID is put back. Without this, a later Save of an
      // unfound row would insert under a brand new Guid.
      if(success == false) {
        Clear();
        InsectObservationDetailID = InsectObservationDetailIDToLoad;
      }
      return success;
    }
    /// <summary>
    /// Reads the row again using the object's current ID and overwrites any unsaved changes to the
    /// fields.
    /// </summary>
    public bool Reload() {
      return Load(InsectObservationDetailID);
    }
    /// <summary>
    /// Leaves ExistsInDatabase untouched; only the column fields and Deleted are reset.
    /// </summary>
    private void Clear() {
      InsectObservationDetailID = Guid.Empty;
      WeedObservationID = Guid.Empty;
      DateCreated = DateTime.UtcNow;
      Severity = "";
      Distribution = "";
      InsectName = "";
      Deleted = false;
    }
    /// <summary>
    /// Used when a received sync revision is applied. The revision argument is not read here.
    /// </summary>
    public void Save(Revision revision) {
      /* Save without adding revision */
      SaveObject(false);
    }
    public void Save() {
      SaveObject(true);
    }
    private void SaveObject(bool AddRevision) {
      // Only an empty ID is replaced, so an ID set by the caller or kept by Load decides which row
      // is written.
      if(InsectObservationDetailID == Guid.Empty) {
        InsectObservationDetailID = Guid.NewGuid();
      }
      bool exists = false;
      lock(typeof(DatabaseLocker)) {
        string selectSQL = $"Select insectobservationdetailid From insectobservationdetails WHERE insectobservationdetailid=@insectobservationdetailid";

        using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo!.ConnectionString)) {
          using (SQLiteCommand myCommand = new SQLiteCommand(selectSQL, myConnection)) {
            myConnection.Open();
            myCommand.Parameters.AddWithValue("@insectobservationdetailid", InsectObservationDetailID);
            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter myReader = new (myCommand, TimingLogger)) {
              DataTable dt = new DataTable();
              myReader.Fill(dt);
              if(dt is not null && dt.Rows.Count > 0) {
                exists = true;
              }
            }
          }
          myConnection.Close();
        }
      }
      // The existence check decides between UPDATE and INSERT, because a plain INSERT would fail
      // on an existing primary key.
      if(exists) {
        UpdateSaved(AddRevision);
      }
      else {
        InsertNew(AddRevision);
      }
    }
    private void UpdateSaved(bool AddRevision) {
      // When AddRevision is true, NewRevision runs before the database write.
      if(AddRevision) { NewRevision(); }

      lock(typeof(DatabaseLocker)) {
        string updateSQL = $"UPDATE insectobservationdetails SET weedobservationid=@weedobservationid,datecreated=@datecreated,severity=@severity,distribution=@distribution,insectname=@insectname,deleted=@deleted " +
           $" WHERE insectobservationdetailid=@insectobservationdetailid;";
        using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo!.ConnectionString)) {
          myConnection.Open();
          using (SQLiteCommand myCommand = new SQLiteCommand(updateSQL, myConnection)) {
            myCommand.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
            // Stored as ticks so that Load can rebuild the exact value with new DateTime(long,
            // Utc).
            myCommand.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
            myCommand.Parameters.AddWithValue("@severity", Severity);
            myCommand.Parameters.AddWithValue("@distribution", Distribution);
            myCommand.Parameters.AddWithValue("@insectname", InsectName);
            myCommand.Parameters.AddWithValue("@insectobservationdetailid", InsectObservationDetailID);
            long lDeleted = (Deleted? 1 : 0);
            myCommand.Parameters.AddWithValue("@deleted", lDeleted);
            myCommand.ExecuteNonQuery();
            myCommand.Connection.Close();
          }
          myConnection.Close();
        }
        ExistsInDatabase = true;
        if(DBInfo!.CREventSource is not null) {
          // An update raises the Update verb, while InsertNew and Delete raise Create and Destroy
          // for the same pair of IDs.
          DBInfo!.CREventSource.InsectObservationDetail_Changed(WeedObservationID, InsectObservationDetailID, CREventTypeVerb.Update);
        }
       }
    }
    private void InsertNew(bool AddRevision) {
      // Same ordering as UpdateSaved: NewRevision, when requested, runs before the row is written.
      if(AddRevision) { NewRevision(); }

      /* Go to Database */
      lock(typeof(DatabaseLocker)) {
        string insertSQL = $"INSERT INTO insectobservationdetails (insectobservationdetailid,deleted,weedobservationid,datecreated,severity,distribution,insectname) "+
                                    $"VALUES (@insectobservationdetailid,@deleted,@weedobservationid,@datecreated,@severity,@distribution,@insectname);";

        using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo!.ConnectionString)) {
          myConnection.Open();
          using (SQLiteCommand myCommand = new SQLiteCommand(insertSQL, myConnection)) {
            myCommand.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
            myCommand.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
            myCommand.Parameters.AddWithValue("@severity", Severity);
            myCommand.Parameters.AddWithValue("@distribution", Distribution);
            myCommand.Parameters.AddWithValue("@insectname", InsectName);
            myCommand.Parameters.AddWithValue("@insectobservationdetailid", InsectObservationDetailID);
            long lDeleted = (Deleted? 1 : 0);
            myCommand.Parameters.AddWithValue("@deleted", lDeleted);
            myCommand.ExecuteNonQuery();

            myCommand.Connection.Close();
          }
          myConnection.Close();
        }
        // Set only after ExecuteNonQuery returns, so a failed insert leaves the flag as it was.
        ExistsInDatabase = true;
        if(DBInfo!.CREventSource is not null) {
          DBInfo!.CREventSource.InsectObservationDetail_Changed(WeedObservationID, InsectObservationDetailID, CREventTypeVerb.Create);
        }
      }
    }

    public void Delete() {
      Delete(true);
    }
    public void Delete(bool AddRevision) {
      // Calls NewDeletedRevision before the flag is set, when a revision is requested.
      if(AddRevision) { NewDeletedRevision(); }

      //Preserve the (weedobservationID and insectobservationdetailID) required for sending Cloud "Deleted Notification"
      Guid weedobservationID = WeedObservationID;
      Guid insectobservationdetailID = InsectObservationDetailID;

      lock(typeof(DatabaseLocker)) {
        // A soft delete. The row stays in the table with deleted set to 1, so Load can still find
        // it and will report Deleted as true.
        string deleteSQL = $"Update insectobservationdetails set deleted = 1 WHERE insectobservationdetailid=@insectobservationdetailid";
        using (SQLiteConnection myConnection = new SQLiteConnection(DBInfo!.ConnectionString)) {
          using (SQLiteCommand myCommand = new SQLiteCommand(deleteSQL, myConnection)) {
            myConnection.Open();
            myCommand.Parameters.AddWithValue("@insectobservationdetailid", InsectObservationDetailID);
            myCommand.ExecuteNonQuery();

            // Clear empties both IDs, which is why the copies taken above are the ones passed to
            // the Destroy event.
            Clear();
          }
          myConnection.Close();
        }
      }
      if(DBInfo!.CREventSource is not null) {
        DBInfo!.CREventSource.InsectObservationDetail_Changed(weedobservationID, insectobservationdetailID, CREventTypeVerb.Destroy);
      }
      // Clear set Deleted to false, so it is set back to true to match the row just updated.
      Deleted = true;
    }
  }
}
