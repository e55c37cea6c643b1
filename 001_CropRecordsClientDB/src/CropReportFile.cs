/*
 * Maps one row of the cropreportfiles table, which links a crop report to a file reference. Load
 * reads the row by ID, or calls Clear on a miss. SaveObject checks whether the ID already exists
 * and then runs UpdateSaved or InsertNew, each on its own connection. Save() and Delete() record a
 * revision through the base class first, while Save(Revision) and Delete(false) do not. Deleting
 * sets the deleted column to 1 and keeps the row.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class CropReportFile : BaseRow, ICropReportFile
    {
        /// <summary>
        /// Primary key, returned by RowID. Guid.Empty means no ID has been assigned yet, and
        /// SaveObject generates one in that case.
        /// </summary>
        public Guid CropReportFileID { get; set; } = Guid.Empty;
        public Guid CropReportID { get; set; } = Guid.Empty;
        public Guid FileReferenceID { get; set; } = Guid.Empty;
        public override Guid RowID()
        {
            return CropReportFileID;
        }

        /// <summary>
        /// Each get builds a fresh FileReference for the current FileReferenceID. Set copies only
        /// the given object's FileReferenceID, so assigning null throws.
        /// </summary>
        public FileReference FileReference
        {
            get => new FileReference(DBInfo, FileReferenceID);
            set => FileReferenceID = value.FileReferenceID;
        }

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Leaves every property at its default and does not touch the database.
        /// </summary>
        public CropReportFile(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Runs Load at once. If no row matches, the object is left cleared with an empty ID.
        /// </summary>
        public CropReportFile(DBInfo dbinfo, Guid CropReportFileID)
        {
            init();
            DBInfo = dbinfo;
            Load(CropReportFileID);
        }

        /// <summary>
        /// Sets the table and object names that the base class holds for this row type.
        /// </summary>
        private void init()
        {
            TableName = "cropreportfiles";
            ObjectName = "cropreportfile";
        }

        /// <summary>
        /// Returns true only when a row was found.
        /// </summary>
        public bool Load(Guid CropReportFileIDToLoad)
        {
            // Assigned before the lookup. On a miss Clear resets it, so a failed load leaves
            // CropReportFileID as Guid.Empty.
            CropReportFileID = CropReportFileIDToLoad;
            Boolean returnvalue = false;
            try
            {
                // An empty ID skips the query, so returnvalue stays false and Clear runs below.
                if (CropReportFileIDToLoad != Guid.Empty)
                {
                    String SQLStatement = "SELECT * FROM cropreportfiles WHERE cropreportfileid=@cropreportfileid";
                    using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        connection.Open();
                        using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                        {
                            Command1.Parameters.AddWithValue("@cropreportfileid", CropReportFileIDToLoad);
                            using (DataTable dataTable = new DataTable())
                            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command1))
                            {
                                adapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    DataRow dr1 = dataTable.Rows[0];
                                    // The ID is not read back from the row and keeps the requested
                                    // value. The Guid and Int64 casts throw if a column is NULL or
                                    // holds another type.
                                    CropReportID = (Guid)dr1["cropreportid"];
                                    FileReferenceID = (Guid)dr1["filereferenceid"];

                                    Int64 intdeleted = (Int64)dr1["deleted"];
                                    // Any non-zero value counts as deleted. For example, 2 gives
                                    // true.
                                    Deleted = (intdeleted == 0 ? false : true);
                                    returnvalue = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        connection.Close();
                    }
                }
                if (!returnvalue)
                {
                    Clear();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
            }
            return returnvalue;
        }

        /// <summary>
        /// Also resets the ID, which is what makes a miss observable through CropReportFileID.
        /// </summary>
        private void Clear()
        {
            CropReportFileID = Guid.Empty;
            CropReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Writes the row without calling NewRevision, unlike Save().
        /// </summary>
        public new bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// Calls NewRevision before the write, on both the insert and the update path.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Exceptions from the existence check are logged and rethrown. UpdateSaved and InsertNew
        /// catch their own exceptions and return false instead.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (CropReportFileID == Guid.Empty)
                {
                    // A newly generated ID has no stored row, so the first save of a new object
                    // always inserts.
                    CropReportFileID = Guid.NewGuid();
                }
                Boolean doUpdate = false;
                String SQLStatement = "Select cropreportfileid From cropreportfiles WHERE cropreportfileid=@cropreportfileid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportfileid", CropReportFileID);
                        using (DataTable dataTable = new DataTable())
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command1))
                        {
                            adapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                doUpdate = true;
                            }
                            if (doUpdate)
                            {
                                returnvalue = UpdateSaved(AddRevision);
                            }
                            else
                            {
                                returnvalue = InsertNew(AddRevision);
                            }
                        }
                    }
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                returnvalue = false;

                throw;
            }
            return returnvalue;
        }

        /// <summary>
        /// NewRevision runs before the UPDATE. A failing UPDATE therefore still leaves the revision
        /// recorded and returns false.
        /// </summary>
        private Boolean UpdateSaved(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                String SQLStatement = "UPDATE cropreportfiles SET cropreportid=@cropreportid,filereferenceid=@filereferenceid,deleted=@deleted  WHERE cropreportfileid=@cropreportfileid;";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportid", CropReportID);
                        Command1.Parameters.AddWithValue("@filereferenceid", FileReferenceID);

                        // Stored as INTEGER 0 or 1, matching how Load reads the column back.
                        Int64 intdeleted = (Deleted == false ? 0 : 1);
                        Command1.Parameters.AddWithValue("@deleted", intdeleted);

                        Command1.Parameters.AddWithValue("@cropreportfileid", CropReportFileID);
                        Command1.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                returnvalue = true;
            }
            catch (Exception e)
            {
                logger.Error("CropReportFile UpdateSaved Failed: " + e.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        /// <summary>
        /// Runs only when the existence check found no row. A key conflict here is logged and
        /// returns false.
        /// </summary>
        private Boolean InsertNew(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                String SQLStatement = "INSERT INTO cropreportfiles (cropreportfileid,deleted,filereferenceid,cropreportid) VALUES (@cropreportfileid,@deleted,@filereferenceid,@cropreportid);";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportid", CropReportID);
                        Command1.Parameters.AddWithValue("@filereferenceid", FileReferenceID);

                        Int64 intdeleted = (Deleted == false ? 0 : 1);
                        Command1.Parameters.AddWithValue("@deleted", intdeleted);

                        Command1.Parameters.AddWithValue("@cropreportfileid", CropReportFileID);
                        Command1.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                ExistsInDatabase = true;
                returnvalue = true;
            }
            catch (Exception e)
            {
                logger.Error("CropReportFile InsertNew Failed:" + e.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Marks the row deleted without removing it. Load still finds the row afterwards, with
        /// Deleted true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            Boolean returnvalue = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                DateTime RevisionDate = DateTime.Now.ToUniversalTime();

                String SQLStatement = "Update cropreportfiles set deleted=1 WHERE cropreportfileid=@cropreportfileid";
                using (var connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand Command1 = new SQLiteCommand(SQLStatement, connection))
                    {
                        Command1.Parameters.AddWithValue("@cropreportfileid", CropReportFileID);
                        Command1.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // The in-memory flag changes only after the statement ran without an exception.
                Deleted = true;
                returnvalue = true;
            }
            catch (Exception e)
            {
                logger.Error("CropReportFile Delete Failed: " + e.ToString());
                returnvalue = false;
            }
            return returnvalue;
        }
    }
}
