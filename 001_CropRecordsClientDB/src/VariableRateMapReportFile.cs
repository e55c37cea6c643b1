/*
 * Maps one row of the SQLite table variableratemapreportfiles onto a BaseRow object; each row
 * links a report ID to a file reference ID. The ID constructor calls Load, which either fills the
 * fields or resets them all to empty. Save looks up whether the row's ID already exists and then
 * routes to UpdateSaved or InsertNew. Delete only flags the row. Each database call opens its own
 * connection from DBInfo.ConnectionString, so DBInfo must be set before Load, Save or Delete runs,
 * which is why both constructors assign it before anything else. Successful reads and writes keep
 * the base class's ExistsInDatabase and Deleted flags in step.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data;
    using CropRecordsPCL.Models;
    using NLog;

    #region VariableRateMapReportFile
    public class VariableRateMapReportFile : BaseRow, IVariableRateMapReportFile
    {
        #region Variables

        /// <summary>
        /// Per-class NLog logger. Each catch block in Load, SaveObject, UpdateSaved, InsertNew and
        /// Delete writes the exception text here as an error.
        /// </summary>
        Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Primary key. Guid.Empty means the record has no ID yet, and SaveObject replaces it with
        /// a new GUID on the first save.
        /// </summary>
        public Guid VariableRateMapReportFileID { get; set; } = Guid.Empty;
        /// <summary>
        /// Written to the database as it is, so an unset value is stored as Guid.Empty in the NOT
        /// NULL column.
        /// </summary>
        public Guid VariableRateMapReportID { get; set; } = Guid.Empty;
        public Guid FileReferenceID { get; set; } = Guid.Empty;

        #endregion

        #region RowID and FileReference

        /// <summary>
        /// Returns the primary key as the row identity. It stays Guid.Empty until a Load succeeds
        /// or a save assigns an ID.
        /// </summary>
        public override Guid RowID()
        {
            return VariableRateMapReportFileID;
        }

        /// <summary>
        /// The getter builds a new FileReference from DBInfo and the stored ID on every read, so
        /// two reads return separate instances. The setter keeps only the referenced ID and writes
        /// nothing until Save is called.
        /// </summary>
        public FileReference FileReference
        {
            get
            {
                return new FileReference(DBInfo, FileReferenceID);
            }
            set
            {
                FileReferenceID = value.FileReferenceID;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty, unsaved record. init sets the table and object names on the base row
        /// before DBInfo is assigned.
        /// </summary>
        public VariableRateMapReportFile(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// DBInfo is assigned before Load because Load builds its connection from
        /// DBInfo.ConnectionString. If no row matches, every field ends up empty, including the ID
        /// that was passed in.
        /// </summary>
        public VariableRateMapReportFile(DBInfo dbinfo, Guid VariableRateMapReportFileID)
        {
            init();
            DBInfo = dbinfo;
            Load(VariableRateMapReportFileID);
        }


        void init()
        {
            TableName = "variableratemapreportfiles";
            ObjectName = "variableratemapreportfile";
        }

        #endregion

        #region Load

        /// <summary>
        /// Reads one row by primary key and returns true only when it is found. The requested ID is
        /// stored first. If that ID is empty or no row matches, Clear resets all fields, so a
        /// failed Load leaves VariableRateMapReportFileID as Guid.Empty rather than the requested
        /// value. An exception is logged and false is returned without Clear running, so the fields
        /// keep whatever they held when it was thrown.
        /// </summary>
        public bool Load(Guid VariableRateMapReportFileIDToLoad)
        {
            VariableRateMapReportFileID = VariableRateMapReportFileIDToLoad;
            bool RetVal = false;
            try
            {
                // An empty ID skips the query entirely and falls through to Clear below.
                if (VariableRateMapReportFileIDToLoad != Guid.Empty)
                {
                    string query = "SELECT * FROM variableratemapreportfiles WHERE variableratemapreportfileid=@variableratemapreportfileid";

                    using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                        {
                            cmd.Parameters.AddWithValue("@variableratemapreportfileid", VariableRateMapReportFileIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (System.Data.SQLite.SQLiteDataAdapter da = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);

                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];
                                        // System.Data.SQLite returns the GUID columns as Guid and
                                        // the INTEGER deleted column as Int64, which these direct
                                        // casts rely on. A different stored type throws here and
                                        // is logged.
                                        VariableRateMapReportID = (Guid)dr["variableratemapreportid"];
                                        FileReferenceID = (Guid)dr["filereferenceid"];
                                        long DeletedTemp = (Int64)dr["deleted"];
                                        // Any nonzero stored value counts as deleted. For example,
                                        // 0 maps to false, and 1 or any other value maps to true.
                                        Deleted = DeletedTemp == 0 ? false : true;
                                        RetVal = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }

                if (RetVal == false)
                {
                    Clear();
                }
            }
            catch (Exception e) { logger.Error(e.ToString()); }

            return RetVal;
        }

        /// <summary>
        /// Resets the object to the state of a new unsaved record. Because the ID becomes empty, a
        /// later Save generates a fresh GUID and inserts a new row.
        /// </summary>
        void Clear()
        {
            VariableRateMapReportFileID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            FileReferenceID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }

        #endregion

        #region Save

        /// <summary>
        /// The revision argument isn't read. This overload saves without recording a new revision,
        /// while Save() records one.
        /// </summary>
        public bool Save(Revision revision)
        {
            return SaveObject(false);
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Performs an upsert by hand: it assigns a new GUID when the ID is empty, queries whether
        /// that ID exists, then updates or inserts. Unlike Load, an exception raised here is logged
        /// and rethrown to the caller. Failures inside UpdateSaved or InsertNew are caught there
        /// and reach the caller only as a false result.
        /// </summary>
        bool SaveObject(bool AddRevision)
        {
            bool RetVal = false;
            try
            {
                if (VariableRateMapReportFileID == Guid.Empty)
                {
                    VariableRateMapReportFileID = Guid.NewGuid();
                }

                bool ExistsInDB = false;


                string query = "Select variableratemapreportfileid From variableratemapreportfiles WHERE variableratemapreportfileid=@variableratemapreportfileid";
                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {
                        cmd.Parameters.AddWithValue("@variableratemapreportfileid", VariableRateMapReportFileID);
                        using (DataTable dt = new DataTable())
                        {
                            using (System.Data.SQLite.SQLiteDataAdapter da = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    ExistsInDB = true;
                                }

                                if (ExistsInDB)
                                {
                                    RetVal = this.UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    RetVal = this.InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    cnn.Close();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.ToString());
                RetVal = false;
                throw;
            }


            return RetVal;
        }

        /// <summary>
        /// Overwrites the report ID, file reference ID and deleted flag of the existing row. When
        /// AddRevision is true, NewRevision is called before the query runs, so it happens even if
        /// the write then fails. Failures are logged and returned as false.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            bool RetVal = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string query = "UPDATE variableratemapreportfiles SET variableratemapreportid=@variableratemapreportid,filereferenceid=@filereferenceid,deleted=@deleted  WHERE variableratemapreportfileid=@variableratemapreportfileid;";


                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {

                        cmd.Parameters.AddWithValue("@variableratemapreportid", VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@filereferenceid", FileReferenceID);

                        // Stored as an INTEGER: true becomes 1 and false becomes 0, matching the
                        // reverse mapping in Load.
                        Int64 DeletedTemp = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", DeletedTemp);

                        cmd.Parameters.AddWithValue("@variableratemapreportfileid", VariableRateMapReportFileID);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                RetVal = true;
            }
            catch (Exception e) { logger.Error("VariableRateMapReportFile UpdateSaved Failed: " + e.ToString()); RetVal = false; }

            return RetVal;
        }

        /// <summary>
        /// Inserts all four columns. If the primary key is already in the table, ExecuteNonQuery
        /// throws a constraint error, which is logged and returned as false. NewRevision is called
        /// before the write, as in UpdateSaved.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            bool RetVal = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string query = "INSERT INTO variableratemapreportfiles (variableratemapreportfileid,deleted,filereferenceid,variableratemapreportid) VALUES (@variableratemapreportfileid,@deleted,@filereferenceid,@variableratemapreportid);";

                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {
                        cmd.Parameters.AddWithValue("@variableratemapreportid", VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@filereferenceid", FileReferenceID);

                        Int64 DeletedTemp = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", DeletedTemp);

                        cmd.Parameters.AddWithValue("@variableratemapreportfileid", VariableRateMapReportFileID);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;

                RetVal = true;
            }
            catch (Exception e) { logger.Error("VariableRateMapReportFile InsertNew Failed:" + e.ToString()); RetVal = false; }

            return RetVal;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Defaults to recording a deleted revision before flagging the row.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Performs a soft delete: the row stays in the table with deleted = 1, so Load still finds
        /// it and reports Deleted = true. Only the flag column is written, and other in-memory
        /// changes aren't saved. An ID with no matching row updates nothing but still returns true.
        /// On an exception, the in-memory Deleted flag stays unchanged and the method returns
        /// false.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool RetVal = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }
                string query = "Update variableratemapreportfiles set deleted=1 WHERE variableratemapreportfileid=@variableratemapreportfileid";
                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {
                        cmd.Parameters.AddWithValue("@variableratemapreportfileid", VariableRateMapReportFileID);
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                Deleted = true;
                RetVal = true;
            }
            catch (Exception e) { logger.Error("VariableRateMapReportFile Delete Failed: " + e.ToString()); RetVal = false; }

            return RetVal;
        }

        #endregion
    }

    #endregion
}
