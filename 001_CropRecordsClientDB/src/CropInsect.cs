/*
 * Represents one row of the cropinsects SQLite table, an insect name tied to a crop ID, and loads,
 * saves and soft-deletes it. Each operation opens and closes its own connection from
 * DBInfo.ConnectionString, so an instance holds no connection between calls. Saving first probes
 * for the ID and then routes to an INSERT or an UPDATE; loading fills the fields from the matching
 * row or clears them when none matches. After a successful write, the optional CREventSource on
 * DBInfo is told of the change as Create, Update or Destroy. Exceptions are logged through NLog
 * and reported as a false result instead of being thrown.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
  public class CropInsect : BaseRow, ICropInsect
  {
    /// <summary>
    /// The key is CropInsectID, which stays Guid.Empty until a save generates one or a load finds a
    /// row.
    /// </summary>
    public override Guid RowID()
    {
      return this.CropInsectID;
    }

    public bool Obsolete { get; set; }

    public Guid CropInsectID { get; set; } = Guid.Empty;

    public Guid CropID { get; set; } = Guid.Empty;

    public string InsectName { get; set; } = "";

    /// <summary>
    /// Creates an unsaved row; its ID is assigned on the first save.
    /// </summary>
    public CropInsect(DBInfo dbinfo)
    {
      this.init();
      this.DBInfo = dbinfo;
    }

    /// <summary>
    /// Loads the row at once; if no row has this ID, the fields are cleared back to empty values.
    /// </summary>
    public CropInsect(DBInfo dbinfo, Guid CropInsectID)
    {
      this.init();
      this.DBInfo = dbinfo;
      this.Load(CropInsectID);
    }

    /// <summary>
    /// Both constructors call this before setting DBInfo or loading, so the table and object names
    /// are in place first.
    /// </summary>
    private void init()
    {
      this.TableName = "cropinsects";
      this.ObjectName = "cropinsect";
    }

    /// <summary>
    /// Saves and adds a new revision.
    /// </summary>
    public void Save()
    {
      this.SaveObject(true);
    }

    /// <summary>
    /// Saves without adding a new revision; the rev argument is not read.
    /// </summary>
    public void Save(Revision rev)
    {
      this.SaveObject(false);
    }

    public bool SaveObject(bool AddRevision)
    {
      bool saved = false;
      try
      {
        // A freshly generated ID cannot match an existing row, so the probe below finds nothing
        // and an insert follows.
        if (this.CropInsectID == Guid.Empty)
          this.CropInsectID = Guid.NewGuid();
        bool ExistsInDatabase = false;
        using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
        {
          connection.Open();
          // The probe does not filter on deleted, so a soft-deleted row still counts as existing
          // and is updated rather than inserted again.
          using (SQLiteCommand selectCommand = new SQLiteCommand("Select cropinsectid From cropinsects WHERE cropinsectid=@cropinsectid", connection))
          {
            selectCommand.Parameters.AddWithValue("@cropinsectid", this.CropInsectID);
            using (DataTable dataTable = new DataTable())
            {
              using (SRSQLiteDataAdapter selectCommandWrapper = new SRSQLiteDataAdapter(selectCommand, this.TimingLogger))
              {
                selectCommandWrapper.Fill(dataTable);
                if (dataTable != null && dataTable.Rows.Count > 0)
                  ExistsInDatabase = true;
              }
            }
          }
          connection.Close();
        }
        // For example, a new object gets a fresh ID, the probe returns no rows and InsertNew runs;
        // an object built by loading an existing ID goes to UpdateSaved.
        saved = !ExistsInDatabase ? this.InsertNew(AddRevision) : this.UpdateSaved(AddRevision);
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Error(ex.ToString());
      }
      return saved;
    }

    public bool Reload()
    {
      return this.Load(this.CropInsectID);
    }

    /// <summary>
    /// Returns true only when a row was found; Guid.Empty skips the query entirely.
    /// </summary>
    public bool Load(Guid CropInsectIDToLoad)
    {
      bool loaded = false;
      try
      {
        if (CropInsectIDToLoad != Guid.Empty)
        {
          using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
          {
            connection.Open();
            // Soft-deleted rows are read too, and they come back with Deleted set to true.
            using (SQLiteCommand selectCommand = new SQLiteCommand("SELECT * FROM cropinsects WHERE cropinsectid=@cropinsectid", connection))
            {
              selectCommand.Parameters.AddWithValue("@cropinsectid", CropInsectIDToLoad);
              using (DataTable dataTable = new DataTable())
              {
                using (SRSQLiteDataAdapter selectCommandWrapper = new SRSQLiteDataAdapter(selectCommand, this.TimingLogger))
                {
                  selectCommandWrapper.Fill(dataTable);
                  if (dataTable != null && dataTable.Rows.Count > 0)
                  {
                    DataRow row = dataTable.Rows[0];
                    this.CropInsectID = CropInsectIDToLoad;
                    // The crop ID is taken as text from the row and parsed back into a Guid.
                    this.CropID = new Guid(row["cropid"].ToString());
                    this.InsectName = row["insectname"].ToString();
                    // SQLite integers arrive as long values; any value other than 0 reads as true.
                    this.Deleted = (long) row["deleted"] != 0L;
                    this.Obsolete = (long) row["obsolete"] != 0L;
                    loaded = true;
                    this.ExistsInDatabase = true;
                  }
                }
              }
            }
            connection.Close();
          }
        }
        // This runs both when no row matched and when the ID was empty. Clear resets the ID, name
        // and crop ID.
        if (!loaded)
          this.Clear();
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Error(ex.ToString());
      }
      return loaded;
    }

    /// <summary>
    /// When asked to, a new revision is recorded before the row is written, and the Update event
    /// fires only after the write succeeds.
    /// </summary>
    private bool UpdateSaved(bool AddRevision)
    {
      bool saved;
      try
      {
        if (AddRevision)
          this.NewRevision();
        DateTime.Now.ToUniversalTime();
        using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
        {
          connection.Open();
          using (SQLiteCommand command = new SQLiteCommand("UPDATE cropinsects SET insectname=@insectname,cropid=@cropid,obsolete=@obsolete,deleted=@deleted  WHERE cropinsectid=@cropinsectid;", connection))
          {
            command.Parameters.AddWithValue("@insectname", this.InsectName);
            command.Parameters.AddWithValue("@cropid", this.CropID);
            command.Parameters.AddWithValue("@cropinsectid", this.CropInsectID);
            // Flags are stored as 1 or 0 to match the INTEGER columns.
            command.Parameters.AddWithValue("@deleted", this.Deleted ? 1L : 0L);
            command.Parameters.AddWithValue("@obsolete", this.Obsolete ? 1L : 0L);
            command.ExecuteNonQuery();
          }
          connection.Close();
        }
        this.ExistsInDatabase = true;
        saved = true;
        if (this.DBInfo.CREventSource != null)
          this.DBInfo.CREventSource.CropInsect_Changed(this.CropID, this.CropInsectID, CREventTypeVerb.Update);
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Error(ex.ToString());
        saved = false;
      }
      return saved;
    }

    /// <summary>
    /// Inserts every column under the current ID, and then raises the Create event with the crop ID
    /// and the row ID.
    /// </summary>
    private bool InsertNew(bool AddRevision)
    {
      bool saved = false;
      try
      {
        if (AddRevision)
          this.NewRevision();
        using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
        {
          connection.Open();
          using (SQLiteCommand command = new SQLiteCommand("INSERT INTO cropinsects (cropinsectid,insectname,cropid,obsolete,deleted) VALUES (@cropinsectid,@insectname,@cropid,@obsolete,@deleted);", connection))
          {
            command.Parameters.AddWithValue("@cropinsectid", this.CropInsectID);
            command.Parameters.AddWithValue("@deleted", this.Deleted ? 1L : 0L);
            command.Parameters.AddWithValue("@obsolete", this.Obsolete ? 1L : 0L);
            command.Parameters.AddWithValue("@insectname", this.InsectName);
            command.Parameters.AddWithValue("@cropid", this.CropID);
            command.ExecuteNonQuery();
          }
          connection.Close();
        }
        this.ExistsInDatabase = true;
        saved = true;
        if (this.DBInfo.CREventSource != null)
          this.DBInfo.CREventSource.CropInsect_Changed(this.CropID, this.CropInsectID, CREventTypeVerb.Create);
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Error(ex.ToString());
        saved = false;
      }
      return saved;
    }

    /// <summary>
    /// Leaves the object looking unsaved, so a later Save generates a new ID and inserts a new row.
    /// </summary>
    private void Clear()
    {
      this.CropInsectID = Guid.Empty;
      this.InsectName = "";
      this.CropID = Guid.Empty;
      this.ExistsInDatabase = false;
    }

    public bool Delete()
    {
      return this.Delete(true);
    }

    /// <summary>
    /// Soft delete: the row stays in the table with deleted=1, and only the in-memory object is
    /// cleared.
    /// </summary>
    public bool Delete(bool AddRevision)
    {
      bool success;
      try
      {
        if (AddRevision)
          this.NewDeletedRevision();
        // The IDs are copied before Clear empties them, so the Destroy event still names the row
        // that was deleted.
        Guid cropID = this.CropID;
        Guid cropInsectId = this.CropInsectID;
        using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
        {
          connection.Open();
          using (SQLiteCommand command = new SQLiteCommand("Update cropinsects set deleted=1 WHERE cropinsectid=@cropinsectid", connection))
          {
            command.Parameters.AddWithValue("@cropinsectid", this.CropInsectID);
            command.ExecuteNonQuery();
          }
          connection.Close();
        }
        this.Clear();
        // After a delete the object has an empty ID with Deleted set to true.
        this.Deleted = true;
        success = true;
        if (this.DBInfo.CREventSource != null)
          this.DBInfo.CREventSource.CropInsect_Changed(cropID, cropInsectId, CREventTypeVerb.Destroy);
      }
      catch (Exception ex)
      {
        LogManager.GetCurrentClassLogger().Error(ex.ToString());
        success = false;
      }
      return success;
    }
  }
}
