/*
 * Keeps one row of the cropvarieties table in memory, linked to a crop by CropID. The constructor
 * that takes an id calls the private Load. SaveObject checks for the id, then calls UpdateSaved or
 * InsertNew, which add a revision on request, write the row, and raise CropVariety_Changed through
 * DBInfo.CREventSource when one is set. Delete sets obsolete=1 on the row and raises a Destroy
 * event. Each database step holds a lock on typeof(DatabaseLocker), opens its own connection and
 * has no try/catch, so SQLite exceptions reach the caller.
 */
using System;
using System.Data.SQLite;
using System.Data;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

/*
######################    IMPORTANT NOTE    ###########################
// #THESE ARE AUTOMATICALLY GENERATED CLASSES. IF YOU EDIT THEM, YOUR EDITS WILL BE OVERWRITTEN THE NEXT TIME CLASS GENERATOR RUNS.
*/
namespace CropRecordsClientDB
{
    public class CropVariety: BaseRow, CropRecordsPCL.Models.ICropVariety, CropRecordsPCL.Models.ICropVarietyProperties
    {
        //Public Properties AUTO GENERATED
        public Guid CropVarietyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Stored in the cropvariety column.
        /// </summary>
        public String Description { get; set; } = "";
        public Guid CropID { get; set; } = Guid.Empty;
        //Constructors
        public CropVariety(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
		
		public CropVariety(DBInfo dbinfo, Guid CropVarietyID)
        {
            init();
			DBInfo = dbinfo;
			// Load is private; if the id is Empty or has no row, the object is cleared but keeps
			// the requested id, so a later Save inserts under that id.
			Load(CropVarietyID);
        }
      
        //Public Methods
        /// <summary>
        /// Gets a Crop that corresponds to the CropID of this Crop Variety
        /// </summary>
        /// <value>The crop.</value>
        public Crop Crop
        {
            // Builds a new Crop from DBInfo and CropID on every read, so each access repeats that
            // construction.
            get
            {
                return (new Crop(DBInfo, CropID));
            }
            set
            {
                // Assigning null unlinks the variety by setting CropID to Empty.
                if (value != null)
                {
                    this.CropID = value.CropID;
                }
                else
                {
                    this.CropID = Guid.Empty;
                }
            }
        }

        public Boolean Obsolete
        {
            get; set;
        }

        public String CropAndVarietyString
        {
            // Both strings read this.Crop, so each call constructs a Crop to get CropName before
            // formatting.
            get { return CropRecordsPCL.Models.CropVarietyExtensions.CropAndVarietyStringWithBrackets(this, this.Crop.CropName); }
        }

        public String CropAndVarietyString2
        {
            get { return CropRecordsPCL.Models.CropVarietyExtensions.CropAndVarietyStringWithDash(this, this.Crop.CropName); }
        }

        /// <summary>
        /// Reload this instance. Uses current CropVarietyID
        /// </summary>
        public void Reload()
        {
            Load(CropVarietyID);
        }

        //ICropVariety implementation
        public CropRecordsPCL.Models.ICrop ICrop
        {
            // Behaves like Crop, exposed as ICrop for the ICropVariety interface.
            get
            {
                return (new Crop(DBInfo, CropID));
            }
            set
            {
                if (value != null)
                {
                    this.CropID = value.CropID;
                }
                else
                {
                    this.CropID = Guid.Empty;
                }
            }
        }

        public Boolean Save()
		{
            return SaveObject(true);
		}

    
    /// <summary>
    /// Records a deleted revision by default.
    /// </summary>
    public Boolean Delete()
    {            
            return Delete(true);
    }
    public Boolean Delete(Boolean AddRevision)
    {
        if (AddRevision)
        {
            this.NewDeletedRevision();
        }
        // The ids are copied first because ClearObject, inside the lock, empties CropID and
        // CropVarietyID before the event is raised.
        Guid cropIDToNotify = CropID;
        Guid cropVarietyIDToNotify = CropVarietyID;
        lock (typeof(DatabaseLocker))
        {
            // This sets obsolete, not deleted, and the row stays in the table. The object is then
            // cleared, so its Deleted ends false.
            String sql = "UPDATE cropvarieties set obsolete = 1 WHERE cropvarietyid=@cropvarietyid";
            using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                {
                    conn.Open();
                    command.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                    command.ExecuteNonQuery();
                    ClearObject();
                }
                conn.Close();
            }
        }
        if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.CropVariety_Changed(cropIDToNotify, cropVarietyIDToNotify, CREventTypeVerb.Destroy);
            }

            // Returns true whenever nothing throws; an id with no row still runs the UPDATE,
            // changes nothing and returns true.
            return true;
}

        //Public Properties
        public override Guid RowID()
        {
            return CropVarietyID;
        }

        //Private Methods
        void init()
          {
              TableName = "cropvarieties";
              ObjectName = "cropvariety";
          }
        /// <summary>
        /// Reached through the constructor and Reload. Returns true only when a row with this id
        /// was found and copied.
        /// </summary>
        Boolean Load(Guid cropVarietyID)
        {
            
            Boolean LoadedRow = false;
            if (cropVarietyID != Guid.Empty)
            {
                // Every read and write in this class holds this lock, which makes them take turns
                // with each other and with any other code that locks the same type.
                lock (typeof(DatabaseLocker))
                {
                    
                    String str = "SELECT * FROM cropvarieties WHERE cropvarietyid=@cropvarietyid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand command = new SQLiteCommand(str, conn))
                        {
                            command.Parameters.AddWithValue("@cropvarietyid", cropVarietyID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, this.TimingLogger))
                            {

                                

                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    CropVarietyID = cropVarietyID;
                                    Int64 ieof_obsolete = (Int64)row["obsolete"];
                                    this.Obsolete = (ieof_obsolete != 0);
                                    // cropid is read as text and parsed into a Guid; text that is
                                    // not a Guid makes the constructor throw.
                                    this.CropID = new Guid(row["cropid"].ToString());
                                    Description = row["cropvariety"].ToString();
                                    Int64 delval = (Int64)row["deleted"];
                                    Deleted = (delval != 0);
                                    LoadedRow = true;
                                    this.ExistsInDatabase = true;
                                }

                            }
                        }

                        conn.Close();
                    }
                }
            }
            // Clearing resets every field, then the requested id is put back, so an id with no row
            // (or Empty) stays as the object's key.
            if(LoadedRow == false)
            {
                this.ClearObject();
                CropVarietyID = cropVarietyID;
            }
            return LoadedRow;
        }
        /// <summary>
        /// Resets every property Load fills, plus ExistsInDatabase and Deleted.
        /// </summary>
        void ClearObject()
        {
            CropVarietyID = Guid.Empty;
            CropID = Guid.Empty;
            Description = "";
            ExistsInDatabase = false;
            this.Obsolete = false;
            this.Deleted = false;
        }

        public Boolean Save(Revision rev)
        {
           return SaveObject(false);
        }

        public Boolean SaveObject(Boolean AddRevision)
        {
            // A new object gets a Guid before the check, so InsertNew stores it under that id.
            if (CropVarietyID == Guid.Empty)
            {
                CropVarietyID = Guid.NewGuid();
            }
          
            Boolean rowIsInDatabase = false;
            lock (typeof(DatabaseLocker))
           {
                String sql = "Select cropvarietyid From cropvarieties WHERE cropvarietyid=@cropvarietyid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        command.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                rowIsInDatabase = true;
                            }
                        }
                    }

                    conn.Close();
                }
            }
            // UpdateSaved and InsertNew return nothing, so SaveObject returns true once either
            // finishes, and a failure shows up only as an exception.
            if (rowIsInDatabase == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

            return true;
        }
        /// <summary>
        /// Updates the CR.
        /// </summary>
        void UpdateSaved(Boolean AddRevision)
        {
            // NewRevision runs before the lock is taken and before the UPDATE.
            if (AddRevision == true)
            {
                this.NewRevision();
            }
           
            lock (typeof(DatabaseLocker))
           {
                String str = "UPDATE cropvarieties SET cropvariety=@cropvariety,cropid=@cropid,obsolete=@obsolete,deleted=@deleted " +
                             " WHERE cropvarietyid=@cropvarietyid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(str, conn))
                    {
                        command.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        Int64 ieof_obsolete = (this.Obsolete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", ieof_obsolete);
                        command.Parameters.AddWithValue("@cropvariety", Description);
                        command.Parameters.AddWithValue("@cropid", CropID);
                        Int64 delval = (Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", delval);
                        command.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                ExistsInDatabase = true;
                
                
                // The event fires inside the lock, after the connection is closed, with this
                // object's ids still set.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropVariety_Changed(this.CropID, this.CropVarietyID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Reached only when the check in SaveObject found no row with this id.
        /// </summary>
        void InsertNew(Boolean AddRevision)
        {
            

            if (AddRevision == true)
            {
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
           {
            String str = "INSERT INTO cropvarieties (cropvarietyid,cropvariety,obsolete,cropid,deleted) " +
                "VALUES (@cropvarietyid,@cropvariety,@obsolete,@cropid,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(str, conn))
                    {
                        command.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        Int64 ieof_obsolete = (this.Obsolete == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@obsolete", ieof_obsolete);
                        command.Parameters.AddWithValue("@cropvariety", Description);
                        command.Parameters.AddWithValue("@cropid", CropID);
                        Int64 delval = (Deleted == true) ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", delval);
                        command.ExecuteNonQuery();
                    }

                    conn.Close();
                }
                ExistsInDatabase = true;
                // Raises Create rather than Update, with the same CropID and CropVarietyID
                // arguments.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.CropVariety_Changed(this.CropID, this.CropVarietyID, CREventTypeVerb.Create);
                }
            }

        }
    }//end CropVarietyClass class
}//namespace CropRecordsClientDB
