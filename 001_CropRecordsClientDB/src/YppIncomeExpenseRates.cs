using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data.SQLite;
using static System.Runtime.InteropServices.JavaScript.JSType;  //-V3190 Needed for WASM
using DataTable = System.Data.DataTable;  //-V3190 Needed for WASM
using DataRow = System.Data.DataRow;  //-V3190 Needed for WASM

namespace CropRecordsClientDB
{
    /// <summary>
    /// This is the class that represents a YPP Income and Expense rates of a farm for a given crop year.
    /// It provides methods to load, save, and delete the data from the SQLite database.
    /// </summary>
    public class YppIncomeExpenseRates : BaseRow, IYppIncomeExpenseRatesProperties
    {
        public override Guid RowID()
        {
            return YppIncomeExpenseRatesId;
        }
        #region Public Properties 
        /// <summary>
        /// This is the unique identifier for the YPP Income and Expense Rates object.  This is the primary key in the database.
        /// </summary>
        public Guid YppIncomeExpenseRatesId { get; set; } = Guid.Empty;
        /// <summary>
        /// This is the FarmId that the YPP Income and Expense Rates object is associated with.
        /// </summary>
        public Guid FarmId { get; set; } = Guid.Empty;
        /// <summary>
        /// This is the crop year that the YPP Income and Expense Rates object is associated with.  It is an integer representing the year of the crop.
        /// </summary>
        public int CropYear { get; set; } = 0;
        /// <summary>
        /// This is a description of the YPP Income and Expense Rates object.  It is a string field.
        /// </summary>
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// This is the JSON data associated with the YPP Income and Expense Rates object.  It is a string field.
        /// </summary>
        public string YppIncomeExpenseRatesJson { get; set; } = string.Empty;
        /// <summary>
        /// This is the UserId of the user who created the YPP Income and Expense Rates object.  It is a Guid field.
        /// </summary>
        public Guid CreatedByUserId { get; set; } = Guid.Empty;
        /// <summary>
        /// This is the UserId of the user who modified the YPP Income and Expense Rates object.  It is a Guid field.
        /// </summary>
        public Guid ModifiedByUserId { get; set; } = Guid.Empty;
        /// <summary>
        /// This is the date that the YPP Income and Expense Rates object was created.  It is a long field.
        /// </summary>
        public long CreatedDate { get; set; } = 0;
        /// <summary>
        /// This is the date that the YPP Income and Expense Rates object was last updated.  It is a long field.
        /// </summary>
        public long UpdatedDate { get; set; } = 0;
        #endregion

        #region Constructor
        public YppIncomeExpenseRates(DBInfo dbinfo)
        {
            Init();
            this.DBInfo = dbinfo;
        }
        public YppIncomeExpenseRates(DBInfo dbinfo, Guid id)
        {
            Init();
            this.DBInfo = dbinfo;
            Load(id);
        }
        private void Init()
        {
            this.TableName = "yppincomeexpenserates";
            this.ObjectName = "yppincomeexpenserate";
        }
        #endregion

        #region Load
        /// <summary>
        /// Reloads from the Database
        /// </summary>
        /// <returns></returns>
        public bool Reload()
        {
            return Load(YppIncomeExpenseRatesId);
        }
        public bool Load(Guid idToLoad)
        {
            this.YppIncomeExpenseRatesId = idToLoad;

            // Attempt to load the object from the database
            bool foundRecord = false;

            // An empty ID clears the object and returns at once without touching the database,
            // unlike YPPReport.Load which keeps the ID.
            if (idToLoad == Guid.Empty)
            {
                // If the provided ID is empty, no record to load; clear and return.
                Clear();
                return false;
            }

            lock (typeof(DatabaseLocker)) // Ensures thread-safe database access
            {
                string sql = "SELECT * FROM yppincomeexpenserates WHERE yppincomeexpenseratesid=@yppincomeexpenseratesid";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        // The ID is bound as its string form because this table stores Guids as
                        // text; binding the Guid itself may not match.
                        cmd.Parameters.AddWithValue("@yppincomeexpenseratesid", idToLoad.ToString());

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();

                            da.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                foundRecord = LoadFromDataRow(dt.Rows[0]);
                            }
                        }
                    }
                }
            }

            if (!foundRecord)
            {
                Clear();
                this.YppIncomeExpenseRatesId = idToLoad;
            }

            return foundRecord;
        }
        /// <summary>
        /// Any parse or cast error is caught, logged to the console and turns into a cleared object
        /// with false returned, so one bad row cannot throw out of Load.
        /// </summary>
        public bool LoadFromDataRow(System.Data.DataRow dr)
        {
            try
            {
                this.YppIncomeExpenseRatesId = Guid.Parse(dr["yppincomeexpenseratesid"].ToString());
                this.FarmId = Guid.Parse(dr["farmid"].ToString());
                this.CropYear = Convert.ToInt32(dr["cropyear"]);
                this.Description = dr["description"].ToString();
                // Only a null from the indexer turns into an empty string here; a DBNull value
                // becomes an empty string through ToString.
                this.YppIncomeExpenseRatesJson = dr["yppincomeexpenseratesjson"]?.ToString() ?? string.Empty;
                
                // An empty or NULL user ID column loads as Guid.Empty; a value that is not a valid
                // Guid throws and is handled by the catch below.
                string createdByUserIdStr = dr["createdbyuserid"]?.ToString();
                this.CreatedByUserId = string.IsNullOrEmpty(createdByUserIdStr) ? Guid.Empty : Guid.Parse(createdByUserIdStr);

                string modifiedByUserIdStr = dr["modifiedbyuserid"]?.ToString();
                this.ModifiedByUserId = string.IsNullOrEmpty(modifiedByUserIdStr) ? Guid.Empty : Guid.Parse(modifiedByUserIdStr);

                this.CreatedDate = Convert.ToInt64(dr["createddate"]);
                this.UpdatedDate = Convert.ToInt64(dr["updateddate"]);

                // deleted must come back as a long; another integer type makes this cast throw,
                // which clears the object.
                long dbDeleted = (long)dr["deleted"];
                this.Deleted = dbDeleted == 0 ? false : true;

                this.ExistsInDatabase = true;

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading YppIncomeExpenseRates from DataRow: " + ex.Message);
                Clear();
                return false;
            }
        }

        /// <summary>
        /// Clears the information for this object (and sets ID to Empty Guid)
        /// </summary>
        private void Clear()
        {
            this.YppIncomeExpenseRatesId = Guid.Empty;
            this.FarmId = Guid.Empty;
            this.CropYear = 0;
            this.Description = string.Empty;
            this.YppIncomeExpenseRatesJson = string.Empty;
            this.CreatedByUserId = Guid.Empty;
            this.ModifiedByUserId = Guid.Empty;
            this.CreatedDate = 0;
            this.UpdatedDate = 0;
            // Unlike YPPReport.Clear, Deleted is reset to false here, so Delete sets it again
            // after clearing.
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }
        #endregion

        #region Public Save Override
        /// <summary>
        /// Called from Sync code so does not create a new revision.
        /// </summary>
        /// <param name="revision"></param>
        public void Save(Revision revision)
        {
            this.SaveObject(false);
        }

        public void Save()
        {
            this.SaveObject(true);
        }

        /// <summary>
        /// Public Save method for object. Saves the values to the database.
        /// </summary>
        private void SaveObject(bool addRevision)
        {
            if (this.YppIncomeExpenseRatesId == Guid.Empty)
            {
                this.YppIncomeExpenseRatesId = Guid.NewGuid();
            }

            bool existsInDatabase = false;

            // Check if this is a new or existing record
            lock (typeof(DatabaseLocker))
            {
                string sql = "SELECT yppincomeexpenseratesid FROM yppincomeexpenserates WHERE yppincomeexpenseratesid=@yppincomeexpenseratesid";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@yppincomeexpenseratesid", this.YppIncomeExpenseRatesId.ToString());

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt.Rows.Count > 0)
                            {
                                existsInDatabase = true;
                            }
                        }
                    }
                }
            }

            if (existsInDatabase)
            {
                this.UpdateSaved(addRevision);
            }
            else
            {
                this.InsertNew(addRevision);
            }
        }
        #endregion

        #region Update / Insert / Delete / Clear
        private void UpdateSaved(bool addRevision)
        {
            // Create a new revision if needed
            if (addRevision)
                this.NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string sql = @"UPDATE yppincomeexpenserates SET
                                farmid=@farmid,
                                cropyear=@cropyear,
                                description=@description,
                                yppincomeexpenseratesjson=@yppincomeexpenseratesjson,
                                createdbyuserid=@createdbyuserid,
                                modifiedbyuserid=@modifiedbyuserid,
                                createddate=@createddate,
                                updateddate=@updateddate,
                                deleted=@deleted
                                WHERE yppincomeexpenseratesid=@yppincomeexpenseratesid;";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))    //-V3008 Unlike elsewhere by design
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                this.ExistsInDatabase = true;
            }
        }

        private void InsertNew(bool addRevision)
        {
            // Create a new revision if needed
            if (addRevision)
                this.NewRevision();

            lock (typeof(DatabaseLocker))
            {
                string tablename = "yppincomeexpenserates";
                string sql = $@"INSERT INTO {tablename} (
                                yppincomeexpenseratesid, farmid, cropyear, description, yppincomeexpenseratesjson,
                                createdbyuserid, modifiedbyuserid, createddate, updateddate, deleted)
                               VALUES (
                                @yppincomeexpenseratesid, @farmid, @cropyear, @description, @yppincomeexpenseratesjson,
                                @createdbyuserid, @modifiedbyuserid, @createddate, @updateddate, @deleted);";

                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))    //-V3008 Unlike elsewhere by design
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        AddParameters(cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                this.ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Shared by update and insert so both bind the same names; Guids are written as strings to
        /// match how Load queries them.
        /// </summary>
        private void AddParameters(SQLiteCommand cmd)
        {
            cmd.Parameters.AddWithValue("@yppincomeexpenseratesid", this.YppIncomeExpenseRatesId.ToString());
            cmd.Parameters.AddWithValue("@farmid", this.FarmId.ToString());
            cmd.Parameters.AddWithValue("@cropyear", this.CropYear);
            cmd.Parameters.AddWithValue("@description", this.Description);
            cmd.Parameters.AddWithValue("@yppincomeexpenseratesjson", this.YppIncomeExpenseRatesJson ?? string.Empty);
            cmd.Parameters.AddWithValue("@createdbyuserid", this.CreatedByUserId.ToString());
            cmd.Parameters.AddWithValue("@modifiedbyuserid", this.ModifiedByUserId.ToString());
            cmd.Parameters.AddWithValue("@createddate", this.CreatedDate);
            cmd.Parameters.AddWithValue("@updateddate", this.UpdatedDate);

            // Stored as 0 or 1, which LoadFromDataRow reads back as a long.
            int deletedFlag = this.Deleted ? 1 : 0;
            cmd.Parameters.AddWithValue("@deleted", deletedFlag);
        }
        #endregion

        #region Delete
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted=1 and then clears the object, leaving its ID at Guid.Empty.
        /// </summary>
        public void Delete(bool addRevision)
        {
            if (addRevision)
                this.NewDeletedRevision();

            string sql = "UPDATE yppincomeexpenserates SET deleted=1 WHERE yppincomeexpenseratesid=@yppincomeexpenseratesid";

            lock (typeof(DatabaseLocker))
            {
                using (SQLiteConnection connection = new SQLiteConnection(this.DBInfo.ConnectionString))    //-V3008 Unlike elsewhere by design
                {
                    connection.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@yppincomeexpenseratesid", this.YppIncomeExpenseRatesId.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            this.Clear();
            this.Deleted = true;
        }
        #endregion

        #region Find By Farm and Crop Year
        /// <summary>
        /// Attempts to load a YppIncomeExpenseRates object from the database by FarmId and CropYear.
        /// </summary>
        /// <param name="dbinfo"></param>
        /// <param name="farmId"></param>
        /// <param name="cropYear"></param>
        /// <returns>A YppIncomeExpenseRates object if found; otherwise, an empty object (RowID = Guid.Empty).</returns>
        public static YppIncomeExpenseRates LoadByFarmAndCropYear(DBInfo dbinfo, Guid farmId, int cropYear)
        {
            YppIncomeExpenseRates result = new YppIncomeExpenseRates(dbinfo);

            // Thread-safe lock for database access
            lock (typeof(DatabaseLocker))
            {
                string sql = @"SELECT * FROM yppincomeexpenserates WHERE farmid=@farmid AND cropyear=@cropyear AND deleted=0 ORDER BY updateddate DESC";
                using (SQLiteConnection connection = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, connection))
                    {
                        cmd.Parameters.AddWithValue("@farmid", farmId.ToString());
                        cmd.Parameters.AddWithValue("@cropyear", cropYear);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, null))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt.Rows.Count > 0)
                            {
                                result.LoadFromDataRow(dt.Rows[0]);
                            }
                        }
                    }
                }
            }

            // If not found, set key properties for easier handling upstream
            if (!result.ExistsInDatabase)
            {
                result.FarmId = farmId;
                result.CropYear = cropYear;
            }

            return result;
        }

        #endregion
    }
}
