/*
 * Maps one row of the companystoragelocations table onto an object. The row pairs a company ID
 * with a storage location ID and carries active and deleted flags, while DBInfo, Deleted and
 * ExistsInDatabase come from BaseRow. The two-argument constructor calls Load, which either fills
 * the fields from the row or resets them all through Clear. SaveObject first selects the row ID
 * and then goes to UpdateSaved or InsertNew; Delete only sets the deleted column. Each database
 * call opens its own SQLiteConnection from DBInfo.ConnectionString, so DBInfo must be set before
 * Load or Save runs.
 */
using System;
using System.Data;
using System.Data.SQLite;
using NLog;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CompanyStorageLocation : BaseRow, ICompanyStorageLocation
    {
        /// <summary>
        /// Each instance gets the logger named after this class; Load, UpdateSaved, InsertNew and
        /// Delete report failures here and return false instead of throwing.
        /// </summary>
        Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Guid.Empty marks an unsaved object: Load skips the query for it and SaveObject replaces
        /// it with a new Guid before writing.
        /// </summary>
        public Guid CompanyStorageLocationID { get; set; } = Guid.Empty;
        public Guid StorageLocationID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;

        /// <summary>
        /// Every read constructs a new Company from DBInfo and the current CompanyID; nothing is
        /// cached, so changing CompanyID changes what the next read returns.
        /// </summary>
        public Company Company { get { return new Company(DBInfo, CompanyID); } }

        /// <summary>
        /// Stored as an integer column: written as 1 or 0 and read back as true for any nonzero
        /// value.
        /// </summary>
        public Boolean Active { get; set; }


        /// <summary>
        /// Creates an unsaved object with only the table and object names and DBInfo set; the first
        /// Save assigns its ID.
        /// </summary>
        public CompanyStorageLocation(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo is assigned before Load because Load builds its connection from
        /// DBInfo.ConnectionString; if no row matches, the object comes back cleared with an empty
        /// ID.
        /// </summary>
        public CompanyStorageLocation(DBInfo dbinfo, Guid CompanyStorageLocationID)
        {
            init();
            DBInfo = dbinfo;
            Load(CompanyStorageLocationID);
        }

        /// <summary>
        /// Sets the BaseRow names for this table; both constructors call it first.
        /// </summary>
        void init()
        {
            TableName = "companystoragelocations";
            ObjectName = "companystoragelocation";
        }

        public override Guid RowID()
        {
            return CompanyStorageLocationID;
        }


        /// <summary>
        /// Returns true only when a row with that ID is found; on no match the fields are reset by
        /// Clear, and on an exception the error is logged and false returned without clearing.
        /// </summary>
        public Boolean Load(Guid CompanyStorageLocationIDToLoad)
        {
            Boolean result = false;
            try
            {
                // The ID is stored before the lookup, so after an exception it still holds the
                // requested value even though the other fields may not have been read.
                CompanyStorageLocationID = CompanyStorageLocationIDToLoad;
                // An empty ID never reaches the database; result stays false and Clear runs below.
                if (CompanyStorageLocationIDToLoad != Guid.Empty)
                {
                    String command = "SELECT * FROM companystoragelocations WHERE companystoragelocationid=@companystoragelocationid";
                    using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                        {
                            cmd.Parameters.AddWithValue("@companystoragelocationid", CompanyStorageLocationIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        // Only the first returned row is read; any further rows
                                        // with the same ID are ignored.
                                        DataRow row = dt.Rows[0];
                                        // These casts need the provider to return the columns as
                                        // Guid and Int64; any other type throws
                                        // InvalidCastException, which the catch below logs.
                                        StorageLocationID = (Guid)row["storagelocationid"];
                                        CompanyID = (Guid)row["companyid"];
                                        Int64 intactive = (Int64)row["active"];
                                        Active = (intactive != 0);
                                        Int64 intdeleted = (Int64)row["deleted"];
                                        Deleted = (intdeleted != 0);


                                        result = true;
                                        // Set true whenever a row was read or written here, and
                                        // back to false by Clear.
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        connection.Close();
                    }
                }
                if (!result)
                {
                    Clear();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }
            return result;
        }

        /// <summary>
        /// Resets every field, including the ID and ExistsInDatabase, so after a failed Load
        /// SaveObject treats the object as new and generates a fresh ID.
        /// </summary>
        void Clear()
        {
            CompanyStorageLocationID = Guid.Empty;
            StorageLocationID = Guid.Empty;
            CompanyID = Guid.Empty;
            Active = false;
            Deleted = false;
            ExistsInDatabase = false;
        }


        /// <summary>
        /// Passes false, so neither UpdateSaved nor InsertNew calls NewRevision before writing.
        /// </summary>
        public Boolean Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Passes true, so UpdateSaved or InsertNew calls NewRevision before writing.
        /// </summary>
        public Boolean Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Chooses UPDATE or INSERT by first selecting the ID; the result comes from UpdateSaved or
        /// InsertNew, which log their own failures and return false.
        /// </summary>
        Boolean SaveObject(bool AddRevision)
        {
            Boolean result = false;
            try
            {
                // A new object gets its ID here, so the lookup below finds nothing and the path
                // goes to InsertNew.
                if (CompanyStorageLocationID == Guid.Empty)
                {
                    CompanyStorageLocationID = Guid.NewGuid();
                }
                bool save = false;
                string command = "Select companystoragelocationid From companystoragelocations WHERE companystoragelocationid=@companystoragelocationid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                    {
                        cmd.Parameters.AddWithValue("@companystoragelocationid", CompanyStorageLocationID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    save = true;
                                }
                                // This runs while the lookup connection is still open; UpdateSaved
                                // and InsertNew each open a second connection of their own.
                                if (save)
                                {
                                    result = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    result = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                result = false;
                // Errors from the lookup are logged and then rethrown, so the caller sees the
                // exception instead of a false result.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Overwrites storagelocationid, companyid, active and deleted for the row with this ID and
        /// returns true once the statement runs, even if it changed no row.
        /// </summary>
        Boolean UpdateSaved(bool AddRevision)
        {
            Boolean result = false;
            try
            {
                // NewRevision runs before the UPDATE, so it has already happened if the UPDATE
                // then throws.
                if (AddRevision)
                {
                    NewRevision();
                }
                String command = "UPDATE companystoragelocations SET storagelocationid=@storagelocationid,companyid=@companyid,active=@active,deleted=@deleted  WHERE companystoragelocationid=@companystoragelocationid;";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                    {
                        cmd.Parameters.AddWithValue("@storagelocationid", StorageLocationID);
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        // Booleans are written as 1 or 0 to match Load, which reads any nonzero
                        // value as true.
                        Int64 intactive = Active ? 1 : 0;
                        cmd.Parameters.AddWithValue("@active", intactive);
                        Int64 intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);
                        cmd.Parameters.AddWithValue("@companystoragelocationid", CompanyStorageLocationID);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                result = true;
            }
            catch (Exception e)
            {
                logger.Error("CompanyStorageLocation UpdateSaved Failed: " + e.ToString());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Inserts all five columns from the current fields; any exception from the INSERT is
        /// logged and turned into a false result.
        /// </summary>
        Boolean InsertNew(bool AddRevision)
        {
            Boolean result = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                String command = "INSERT INTO companystoragelocations (companystoragelocationid,deleted,storagelocationid,companyid,active) VALUES (@companystoragelocationid,@deleted,@storagelocationid,@companyid,@active);";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                    {
                        cmd.Parameters.AddWithValue("@storagelocationid", StorageLocationID);
                        cmd.Parameters.AddWithValue("@companyid", CompanyID);
                        Int64 intactive = Active ? 1 : 0;
                        cmd.Parameters.AddWithValue("@active", intactive);
                        Int64 intdeleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", intdeleted);
                        cmd.Parameters.AddWithValue("@companystoragelocationid", CompanyStorageLocationID);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                result = true;
            }
            catch (Exception e)
            {
                logger.Error("CompanyStorageLocation InsertNew Failed:" + e.ToString());
                result = false;
            }
            return result;
        }



        #region Delete

        /// <summary>
        /// Passes true, so a deleted revision is requested before the soft delete.
        /// </summary>
        public Boolean Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Only sets deleted=1 on the stored row, which stays in the table; NewDeletedRevision runs
        /// first when AddRevision is true.
        /// </summary>
        public Boolean Delete(bool AddRevision)
        {
            Boolean result = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                string command = "UPDATE companystoragelocations SET deleted=1 WHERE companystoragelocationid=@companystoragelocationid";
                using (SQLiteConnection connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(command, connection))
                    {
                        cmd.Parameters.AddWithValue("@companystoragelocationid", CompanyStorageLocationID);
                        cmd.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // Clear empties every field, including the ID, before Deleted is set, so
                // afterwards the object holds only Deleted=true; a later Save would make a new
                // Guid and insert a fresh row with deleted=1.
                Clear();
                Deleted = true;
                result = true;
            }
            catch (Exception e)
            {
                logger.Error("CompanyStorageLocation Delete Failed: " + e.ToString());
                result = false;
            }
            return result;
        }
        #endregion Delete
    }
}
