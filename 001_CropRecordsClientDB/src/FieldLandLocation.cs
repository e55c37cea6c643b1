/*
 * Maps one row of the fieldlandlocations SQLite table to an object. The row holds a field's land
 * location text, country, state, city, a shape string, and a center point with a
 * latitude/longitude bounding box, linked to a field by FieldID. Load fetches the row by ID and
 * passes it to LoadFromDataRow, or resets everything through Clear when the ID is empty or no row
 * matches. Save assigns an ID if needed, checks whether the row exists and then runs UpdateSaved
 * or InsertNew; Delete only sets the row's deleted flag. Each database step opens its own
 * connection inside a lock on typeof(DatabaseLocker), so these blocks run one at a time with any
 * other code in the process that locks on the same type.
 */
using System;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using CropRecordsPCL;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Logging;

namespace CropRecordsClientDB
{
    public class FieldLandLocation : BaseRow, CropRecordsPCL.Models.IFieldLandLocation
    {
        /// <summary>
        /// Class-level NLog logger; failures in SaveObject, UpdateSaved, InsertNew and Delete are
        /// written here with the full exception text.
        /// </summary>
        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Primary key; Guid.Empty means no ID yet, and SaveObject replaces it with a new Guid
        /// before the first write.
        /// </summary>
        public Guid FieldLandLocationID { get; set; } = Guid.Empty;
        /// <summary>
        /// Key of the owning field; this is all of a Field that the row stores, and the Field
        /// property rebuilds the object from it.
        /// </summary>
        public Guid FieldID { get; set; } = Guid.Empty;
        public string Country { get; set; } = "";
        public string State { get; set; } = "";
        public string City { get; set; } = "";
        public string Shape { get; set; } = "";
        /// <summary>
        /// Backing field for LandLocation; LoadFromDataRow, Clear and both SQL writes use it
        /// directly instead of going through the property.
        /// </summary>
        private string landLocation = "";
        /// <summary>
        /// Base-class code that asks for RowID gets this row's primary key.
        /// </summary>
        public override Guid RowID()
        { 
            return FieldLandLocationID;
        }

        /// <summary>
        /// Hidden from debugger windows, so inspecting this object doesn't run the getter and
        /// construct a Field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Field Field
        {
            // Each read builds a new Field from DBInfo and the current FieldID, so two reads
            // return two separate instances, and changes to one are not seen through the other.
            get {
                return new Field(this.DBInfo, FieldID);
            }
            set
            {
                // Assigning null is ignored: FieldID keeps its old value rather than becoming
                // Guid.Empty.
                if (value != null)
                {
                    this.FieldID = value.FieldID;
                }
            }
        }

        public string LandLocation
        {
            get {
                return landLocation;
            }
            set {
                landLocation = value;
            }
        }
        /// <summary>
        /// Center point and bounding box are stored exactly as given, with no range checks; Clear
        /// resets all six to 0.0.
        /// </summary>
        public double CenterLat { get; set; }
        public double CenterLon { get; set; }
        public double MinLat { get; set; }
        public double MaxLat { get; set; }
        public double MinLon { get; set; }
        public double MaxLon { get; set; }

        /// <summary>
        /// Creates an empty, unsaved object bound to a database; nothing is read until Load is
        /// called.
        /// </summary>
        public FieldLandLocation(DBInfo dbinfo)
        {
            // init runs first so TableName and ObjectName are set before the instance is used.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Creates the object and loads the given row straight away; if the row is not found, the
        /// object ends up cleared with ExistsInDatabase false.
        /// </summary>
        public FieldLandLocation(DBInfo dbinfo, Guid FieldLandLocationID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FieldLandLocationID);
        }
        private void init()
        {
            this.TableName = "fieldlandlocations";
            this.ObjectName = "fieldlandlocation";
        }

        //Loading
        public bool Load(Guid FieldLandLocationIDToLoad)
        {
            // The ID is set before the query, but the Clear at the end resets it to Guid.Empty
            // whenever nothing loads, so after a failed Load the object has no ID at all.
            FieldLandLocationID = FieldLandLocationIDToLoad;
            bool didLoad = false;
            // Guid.Empty skips the query and falls through to Clear, so Load returns false.
            if (FieldLandLocationIDToLoad != Guid.Empty)
            {
                // Serializes this read with the other blocks that lock on the same DatabaseLocker
                // type object.
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM fieldlandlocations WHERE fieldlandlocationid=@fieldlandlocationid";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldlandlocationid", FieldLandLocationIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first matching row is read; an empty result leaves
                                // didLoad false.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr1 = dt.Rows[0];
                                    didLoad = LoadFromDataRow(dr1);
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (didLoad == false)
            {
                Clear();
            }
            return didLoad;
        }
        /// <summary>
        /// Copies one row into the object by column name and marks it as stored. Because it is
        /// public, it can also take rows from other queries that return these columns. Each cast
        /// unboxes the stored value, so DBNull or a value of another type (for example a 64-bit
        /// integer in a latitude column) throws InvalidCastException, and Load doesn't catch that.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            this.FieldLandLocationID = (Guid)dr1["fieldlandlocationid"];
            this.FieldID = (Guid)dr1["fieldid"];
            // ToString turns DBNull in a text column into an empty string instead of throwing.
            this.landLocation = dr1["landlocation"].ToString();
            this.Country = dr1["country"].ToString();
            this.State = dr1["state"].ToString();
            this.City = dr1["city"].ToString();
            this.Shape = dr1["shape"].ToString();
            this.CenterLat = (double)dr1["centerlat"];
            this.CenterLon = (double)dr1["centerlon"];
            this.MinLat = (double)dr1["minlat"];
            this.MaxLat = (double)dr1["maxlat"];
            this.MinLon = (double)dr1["minlon"];
            this.MaxLon = (double)dr1["maxlon"];

            // The flag is stored as an integer; any nonzero value, not only 1, reads as deleted.
            Int64 iDeleted = (Int64)dr1["deleted"];
            this.Deleted = (iDeleted != 0L);
            // Set only here and by the save methods; Clear sets it back to false.
            this.ExistsInDatabase = true;

            return true;
        }
        /// <summary>
        /// Returns every mapped value to the defaults of a new object; it runs after a failed Load
        /// and during Delete. DBInfo, TableName and ObjectName are not touched, so the object can
        /// still be loaded or saved afterwards.
        /// </summary>
        private void Clear()
        {
            FieldLandLocationID = Guid.Empty;
            FieldID = Guid.Empty;
            landLocation = "";
            Country = "";
            State = "";
            City = "";
            Shape = "";
            CenterLat = 0.0;
            CenterLon = 0.0;
            MinLat = 0.0;
            MaxLat = 0.0;
            MinLon = 0.0;
            MaxLon = 0.0;
            Deleted = false;
            ExistsInDatabase = false;
        }

        //Save Functions
        public bool Save(Revision revision)
        {
            // Passing false means the write itself doesn't call NewRevision.
            return SaveObject(false);
        }
        public bool Save()
        {
            // Passing true makes UpdateSaved or InsertNew call NewRevision before writing.
            return SaveObject(true);
        }
        /// <summary>
        /// Chooses UPDATE or INSERT by first selecting the ID. Example: a new object with ID
        /// Guid.Empty gets a fresh Guid, the select finds no row, and InsertNew runs; a second Save
        /// on the same object finds that row and runs UpdateSaved. Exceptions from the existence
        /// check are logged and rethrown, while UpdateSaved and InsertNew catch their own
        /// exceptions and return false.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool saved = false;
            try
            {
                // The ID is fixed before the check so that the check, the write and any revision
                // all use the same key.
                if (FieldLandLocationID == Guid.Empty)
                {
                    FieldLandLocationID = Guid.NewGuid();
                }

                bool exists = false;
                lock (typeof(DatabaseLocker))
                {
                    string query = "Select fieldlandlocationid From fieldlandlocations WHERE fieldlandlocationid=@fieldlandlocationid";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            conn.Open();
                            cmd.Parameters.AddWithValue("@fieldlandlocationid", FieldLandLocationID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    exists = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
                // The existence check and the write take the lock in two separate blocks.
                if (exists == true)
                {
                    saved = UpdateSaved(AddRevision);
                }
                else
                {
                    saved = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                logger.Error("FieldLandLocation SaveObject Failed: " + ex.ToString());
                saved = false;
                // A bare throw rethrows with the original stack trace after logging, so the caller
                // gets the exception instead of a false result.
                throw;
            }
            return saved;
        }

        /// <summary>
        /// Overwrites every mapped column of the existing row; on an exception it logs, returns
        /// false and does not rethrow.
        /// </summary>
        private bool UpdateSaved(bool AddRevision)
        {
            bool saved = false;
            try
            {
                // NewRevision runs before the UPDATE, so it has already run even if the write then
                // fails.
                if (AddRevision)
                {
                    NewRevision();
                }

                lock (typeof(DatabaseLocker))
                {
                    string query = "UPDATE fieldlandlocations SET fieldid=@fieldid,landlocation=@landlocation,country=@country,state=@state,city=@city,shape=@shape,centerlat=@centerlat,centerlon=@centerlon,minlat=@minlat,maxlat=@maxlat,minlon=@minlon,maxlon=@maxlon,deleted=@deleted  WHERE fieldlandlocationid=@fieldlandlocationid;";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.Parameters.AddWithValue("@fieldid", FieldID);
                            cmd.Parameters.AddWithValue("@landlocation", landLocation);
                            cmd.Parameters.AddWithValue("@country", Country);
                            cmd.Parameters.AddWithValue("@state", State);
                            cmd.Parameters.AddWithValue("@city", City);
                            cmd.Parameters.AddWithValue("@shape", Shape);
                            cmd.Parameters.AddWithValue("@centerlat", CenterLat);
                            cmd.Parameters.AddWithValue("@centerlon", CenterLon);
                            cmd.Parameters.AddWithValue("@minlat", MinLat);
                            cmd.Parameters.AddWithValue("@maxlat", MaxLat);
                            cmd.Parameters.AddWithValue("@minlon", MinLon);
                            cmd.Parameters.AddWithValue("@maxlon", MaxLon);
                            // Stores the flag as 1 or 0; mixing the int 1 with 0L makes the
                            // conditional a long.
                            Int64 idel = (this.Deleted == true ? 1 : 0L);
                            cmd.Parameters.AddWithValue("@deleted", idel);
                            cmd.Parameters.AddWithValue("@fieldlandlocationid", FieldLandLocationID);

                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    // Reached only when ExecuteNonQuery did not throw.
                    this.ExistsInDatabase = true;
                }
                saved = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldLandLocation UpdateSaved Failed: " + ex.ToString());
                saved = false;
            }
            return saved;
        }
        /// <summary>
        /// Inserts every mapped column, including the deleted flag, so an object already marked
        /// Deleted is inserted as a deleted row.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool saved = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                lock (typeof(DatabaseLocker))
                {
                    string query = "INSERT INTO fieldlandlocations (fieldlandlocationid,deleted,fieldid,landlocation,country,state,city,shape,centerlat,centerlon,minlat,maxlat,minlon,maxlon) VALUES (@fieldlandlocationid,@deleted,@fieldid,@landlocation,@country,@state,@city,@shape,@centerlat,@centerlon,@minlat,@maxlat,@minlon,@maxlon);";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {

                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            // Parameters bind by name, so their order here doesn't need to match
                            // the column order in the INSERT.
                            cmd.Parameters.AddWithValue("@fieldid", FieldID);
                            cmd.Parameters.AddWithValue("@landlocation", landLocation);
                            cmd.Parameters.AddWithValue("@country", Country);
                            cmd.Parameters.AddWithValue("@state", State);
                            cmd.Parameters.AddWithValue("@city", City);
                            cmd.Parameters.AddWithValue("@shape", Shape);
                            cmd.Parameters.AddWithValue("@centerlat", CenterLat);
                            cmd.Parameters.AddWithValue("@centerlon", CenterLon);
                            cmd.Parameters.AddWithValue("@minlat", MinLat);
                            cmd.Parameters.AddWithValue("@maxlat", MaxLat);
                            cmd.Parameters.AddWithValue("@minlon", MinLon);
                            cmd.Parameters.AddWithValue("@maxlon", MaxLon);
                            Int64 idel = (this.Deleted == true ? 1 : 0L);
                            cmd.Parameters.AddWithValue("@deleted", idel);
                            cmd.Parameters.AddWithValue("@fieldlandlocationid", FieldLandLocationID);

                            cmd.ExecuteNonQuery();
                        }
                        conn.Close();
                    }
                    this.ExistsInDatabase = true;
                }
                saved = true;
            }
            catch (Exception ex)
            {
                logger.Error("FieldLandLocation InsertNew Failed:" + ex.ToString());
                saved = false;
            }
            return saved;
        }

        //Delete
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted=1 and keeps the stored row. Delete() passes true, so
        /// NewDeletedRevision runs first, while the object still holds its ID and values.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool deleted = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                lock (typeof(DatabaseLocker))
                {

                    // Only the flag changes; the other stored columns keep their last saved
                    // values.
                    string query = "Update fieldlandlocations set deleted=1 WHERE fieldlandlocationid=@fieldlandlocationid";

                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            conn.Open();
                            cmd.Parameters.AddWithValue("@fieldlandlocationid", this.FieldLandLocationID);
                            cmd.ExecuteNonQuery();
                            // After Clear the ID is Guid.Empty, so a later Save on this object
                            // would assign a new Guid and insert a separate row.
                            Clear(); //it is marked deleted; however cleared in memory.
                        }
                        conn.Close();
                    }
                }
                // Set after Clear, which had reset Deleted to false, so the cleared object still
                // reports itself as deleted.
                this.Deleted = true;
                deleted = true;
            }
            catch (Exception ex)
            {
                // Logs and returns false; a failure before Clear leaves the in-memory values
                // unchanged.
                logger.Error("Field Delete Failed: " + ex.ToString());
                deleted = false;
            }
            return deleted;
        }
    }
}
