/*
 * Maps one row of the landformmods SQLite table to an object that loads itself by ID, saves by
 * insert or update, and soft-deletes. Load and ClearObject keep the properties in step with the
 * row: a failed or empty-ID load resets every field, so callers can check ExistsInDatabase
 * afterwards. SaveObject first checks, under the shared DatabaseLocker lock, whether the ID is
 * present. It then calls InsertNew or UpdateSaved, each of which may record a revision first and
 * then raises LandFormMod_Changed through DBInfo.CREventSource when that source is set. Delete
 * sets the deleted flag rather than removing the row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.Models.VariableRate;
using System.Text.Json;

namespace CropRecordsClientDB
{
    public class LandFormMod : BaseRow, ILandFormMod
    {
        /// <summary>
        /// RowID returns LandFormModID, so it is Guid.Empty until the object is loaded or first
        /// saved.
        /// </summary>
        public override System.Guid RowID() { return LandFormModID; }

        /// <summary>
        /// Guid.Empty means no ID is assigned yet; SaveObject replaces it with a new Guid on the
        /// first save.
        /// </summary>
        public Guid LandFormModID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;        
        public string Description { get; set; } = "";
        public string Category { get; set; } = "";
        public string JsonData { get; set; } = "";
        public string JsonVersion { get; set; } = "";
        public string Region { get; set; } = "";
        /// <summary>
        /// Stored as the integer 1 or 0 in the obsolete column.
        /// </summary>
        public Boolean Obsolete { get; set; } = false;

        /// <summary>
        /// Each get parses JsonData into a new LandFormModificationTable, so changes to the
        /// returned object are lost unless it is assigned back, which reserializes it into
        /// JsonData.
        /// </summary>
        public LandFormModificationTable LandFormModificationTable { get { return new LandFormModificationTable(JsonData); } set { JsonData = value.ToJson(); } }
        
        /// <summary>
        /// Creates an empty, unsaved object bound to the given database.
        /// </summary>
        public LandFormMod(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// If the row is missing or the ID is Guid.Empty, the object is left cleared, with
        /// LandFormModID reset to Guid.Empty rather than set to the requested ID.
        /// </summary>
        public LandFormMod(DBInfo dbinfo, Guid landformmodID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(landformmodID);
        }

        private void init()
        {
            this.TableName = "landformmods";
            this.ObjectName = "landformmod";
        }

        /// <summary>
        /// Re-reads the current ID from the database and discards unsaved edits; when the row is
        /// gone it returns false and clears the object.
        /// </summary>
        public bool Reload()
        {
            return Load(this.LandFormModID);
        }

        /// <summary>
        /// Returns true only when a row with this ID was read; soft-deleted rows are still loaded,
        /// with Deleted set to true.
        /// </summary>
        private bool Load(Guid landformmodID)
        {
            bool retVal = false;
            if (landformmodID != Guid.Empty)
            {
                string queryString = "SELECT * FROM landformmods WHERE landformmodid=@landformmodid";
                // Held for the whole read so that it does not interleave with other code that
                // locks on the same DatabaseLocker type.
                lock (typeof(DatabaseLocker))
                {
                    using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand command = new SQLiteCommand(queryString, connection))
                        {
                            command.Parameters.AddWithValue("@landformmodid", landformmodID);
                            using (SRSQLiteDataAdapter sqliteDataAdapter = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sqliteDataAdapter.Fill(dt);
                                //Load row from database
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    var dr = dt.Rows[0];
                                    LandFormModID = landformmodID;
                                    // These direct casts throw if the column is null or of another
                                    // type, so companyid must come back as a Guid and obsolete and
                                    // deleted as Int64.
                                    CompanyID = (Guid)dr["companyid"];
                                    Description = dr["description"].ToString();
                                    Category = dr["category"].ToString();
                                    JsonData = dr["jsondata"].ToString();
                                    JsonVersion = dr["jsonversion"].ToString();
                                    Region = dr["region"].ToString();
                                    Int64 tempObsolete = (Int64)dr["obsolete"];
                                    // Any nonzero value counts as true; for example, both 1 and 2
                                    // give true.
                                    Obsolete = (tempObsolete == 0 ? false : true);
                                    Int64 tempDeleted = (Int64)dr["deleted"];
                                    Deleted = (tempDeleted == 0 ? false : true);
                                    ExistsInDatabase = true;
                                    retVal = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
            }
            // Covers both an empty ID and a missing row, so no field from a previous load
            // survives.
            if (!retVal) { ClearObject(); }
            return retVal;
        }

        /// <summary>
        /// Resets the object to the defaults of a new object, including ExistsInDatabase.
        /// </summary>
        private void ClearObject()
        {
            LandFormModID = Guid.Empty;
            CompanyID = Guid.Empty;
            Description = "";
            Category = "";
            JsonData = "";
            JsonVersion = "";
            Region = "";
            Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Saves and records a new revision first.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Saves without calling NewRevision, which is how the sync factory applies a received
        /// revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Chooses between insert and update by querying for the ID, so the caller does not need to
        /// know whether the row exists. Example: a new object with an empty ID gets a fresh Guid,
        /// the lookup finds nothing, and InsertNew runs.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (LandFormModID == Guid.Empty) { LandFormModID = Guid.NewGuid(); }

            bool exists = false;
            //Check to see whether this already exists in the database
            lock (typeof(DatabaseLocker))
            {
                String queryString = "Select landformmodid From landformmods WHERE landformmodid = @landformmodid";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(queryString, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@landformmodid", LandFormModID);
                        using (SRSQLiteDataAdapter sqliteDataAdapter = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sqliteDataAdapter.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                exists = true;
                            }
                        }
                    }
                    connection.Close();
                }
            }

            if (exists) { UpdateSaved(AddRevision); }
            else { InsertNew(AddRevision); }
        }
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written.
            if (AddRevision) { NewRevision(); }   
            // Writes every column, including deleted, so saving an object loaded from a
            // soft-deleted row keeps the row deleted unless Deleted was cleared first.
            string queryString = "UPDATE landformmods SET companyid=@companyid,description=@description,category=@category,jsondata=@jsondata,jsonversion=@jsonversion,region=@region,obsolete=@obsolete,deleted=@deleted  WHERE landformmodid=@landformmodid;";
            using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
            {
                connection.Open();
                using (var command = new SQLiteCommand(queryString, connection))
                {
                    command.Parameters.AddWithValue("@companyid", CompanyID);
                    command.Parameters.AddWithValue("@description", Description);
                    command.Parameters.AddWithValue("@category", Category);
                    command.Parameters.AddWithValue("@jsondata", JsonData);
                    command.Parameters.AddWithValue("@jsonversion", JsonVersion);
                    command.Parameters.AddWithValue("@region", Region);
                    command.Parameters.AddWithValue("@obsolete", Obsolete == true ? 1 : 0);
                    command.Parameters.AddWithValue("@deleted", Deleted == true ? 1 : 0);
                    command.Parameters.AddWithValue("@landformmodid", LandFormModID);
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }            
            ExistsInDatabase = true;
            // Change notification is optional; with no event source set, the save still completes.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.LandFormMod_Changed(LandFormModID, CompanyID, CREventTypeVerb.Update);
            }
        }
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }            
            // A plain INSERT, which fails on an existing ID; SaveObject's prior lookup rules that
            // case out before calling here.
            string queryString = "INSERT INTO landformmods (landformmodid,companyid,description,category,jsondata,jsonversion,region,obsolete,deleted) VALUES (@landformmodid,@companyid,@description,@category,@jsondata,@jsonversion,@region,@obsolete,@deleted);";

            using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
            {
                connection.Open();
                using (var command = new SQLiteCommand(queryString, connection))
                {
                    command.Parameters.AddWithValue("@landformmodid", LandFormModID);
                    command.Parameters.AddWithValue("@companyid", CompanyID);
                    command.Parameters.AddWithValue("@description", Description);
                    command.Parameters.AddWithValue("@category", Category);
                    command.Parameters.AddWithValue("@jsondata", JsonData);
                    command.Parameters.AddWithValue("@jsonversion", JsonVersion);
                    command.Parameters.AddWithValue("@region", Region);
                    command.Parameters.AddWithValue("@obsolete", Obsolete == true ? 1 : 0);
                    command.Parameters.AddWithValue("@deleted", Deleted == true ? 1 : 0);
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }                    
            ExistsInDatabase = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.LandFormMod_Changed(LandFormModID, CompanyID, CREventTypeVerb.Create);
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete() { Delete(true); }

        public void Delete(bool AddRevision) 
        {
            if (AddRevision) { NewDeletedRevision(); }

            // Copied before ClearObject resets the properties, so the Destroy event still receives
            // the real IDs.
            Guid landformmodID = LandFormModID;
            Guid companyID = CompanyID;

            lock (typeof(DatabaseLocker))
            {
                // Only marks the row; it stays in the table, and Load will still return it with
                // Deleted true.
                String queryString = "Update landformmods set deleted = 1 WHERE landformmodid=@landformmodid";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (var command = new SQLiteCommand(queryString, connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@landformmodid", LandFormModID);
                        command.ExecuteNonQuery();
                        // After this the object no longer holds the ID, so a later Save would
                        // insert a new row under a fresh Guid.
                        ClearObject();
                    }
                    connection.Close();
                }
            }
            // Set after ClearObject, which had reset it to false, so the cleared object still
            // reads as deleted.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.LandFormMod_Changed(landformmodID, companyID, CREventTypeVerb.Destroy);
            }
        }
    }
}
