/*
 * Maps one row of the SQLite table variableratemapreportpdfs onto a BaseRow object; each row
 * records a report PDF with its report ID, date, file reference, farm contact and farm. Every
 * query opens its own connection inside lock (typeof(DatabaseLocker)), so any other code locking
 * the same type waits while the query runs. The ID constructor loads the row or empties the
 * object. Save looks up the ID and routes to UpdateSaved or InsertNew. Delete flags the row and
 * then empties the in-memory fields. None of these methods catch exceptions, so database errors
 * reach the caller.
 */
namespace CropRecordsClientDB
{
    using System;
    using System.Data;
    using CropRecordsPCL.Helper;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL.Models;

    #region VariableRateMapReportPDF
    public class VariableRateMapReportPDF : BaseRow, IVariableRateMapReportPDF
    {
        /// <summary>
        /// Primary key. It stays Guid.Empty until Load finds a row or SaveObject assigns a new
        /// GUID.
        /// </summary>
        public Guid VariableRateMapReportPDFID { get; set; } = Guid.Empty;
        public Guid VariableRateMapReportID { get; set; } = Guid.Empty;

        #region RowID

        public override Guid RowID()
        {
            return VariableRateMapReportPDFID;
        }

        #endregion

        #region Variables

        /// <summary>
        /// Defaults to the current UTC time at construction and again whenever ClearObject runs.
        /// </summary>
        DateTime _ReportDate = DateTime.UtcNow;
        Guid _FileReferenceID = Guid.Empty;
        Guid _FarmContactID = Guid.Empty;
        Guid _FarmID = Guid.Empty;

        public DateTime ReportDate
        {
            get
            {
                return _ReportDate;
            }
            set
            {
                _ReportDate = value;
            }
        }

        public Guid FileReferenceID
        {
            get
            {
                return _FileReferenceID;
            }
            set
            {
                _FileReferenceID = value;
            }
        }

        public Guid FarmContactID
        {
            get
            {
                return _FarmContactID;
            }
            set
            {
                _FarmContactID = value;
            }
        }

        public Guid FarmID
        {
            get
            {
                return _FarmID;
            }
            set
            {
                _FarmID = value;
            }
        }
        /// <summary>
        /// The getter builds a new Farm_Desktop from DBInfo and the stored farm ID on each read.
        /// The setter keeps only the ID and stores Guid.Empty when given null.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(DBInfo, _FarmID);
            }
            set
            {
                if (value != null)
                {
                    _FarmID = value.FarmID;
                }
                else
                {
                    _FarmID = Guid.Empty;
                }
            }
        }

        #endregion



        #region Constructors

        public VariableRateMapReportPDF(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// The Guid argument is looked up as this PDF row's own key (variableratemapreportpdfid).
        /// DBInfo is set before Load because Load reads its connection string.
        /// </summary>
        public VariableRateMapReportPDF(DBInfo dbinfo, Guid VariableRateMapReportID)
        {
            init();
            DBInfo = dbinfo;
            Load(VariableRateMapReportID);
        }


        void init()
        {
            TableName = "variableratemapreportpdfs";
            ObjectName = "variableratemapreportpdf";
        }

        #endregion

        #region Load

        /// <summary>
        /// Reads one row by primary key and returns true when it is found. The ID is assigned only
        /// on a match, so an empty ID or a miss leaves everything as ClearObject resets it. The
        /// query runs under the shared DatabaseLocker lock.
        /// </summary>
        bool Load(Guid variableratemapreportpdfID)
        {
            bool RetVal = false;

            if (variableratemapreportpdfID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM variableratemapreportpdfs WHERE variableratemapreportpdfid=@variableratemapreportpdfid";
                    using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))

                    {
                        cnn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                        {
                            cmd.Parameters.AddWithValue("@variableratemapreportpdfid", variableratemapreportpdfID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    VariableRateMapReportPDFID = variableratemapreportpdfID;
                                    DataRow dr = dt.Rows[0];
                                    VariableRateMapReportID = (Guid)dr["variableratemapreportid"];
                                    // reportdate holds the DateTime.Ticks count, and the kind is
                                    // always set to Utc. Ticks carry no kind, so whatever kind the
                                    // value had when saved is lost. The column default of 0 reads
                                    // back as DateTime.MinValue.
                                    _ReportDate = new DateTime((Int64)dr["reportdate"], System.DateTimeKind.Utc);

                                    _FileReferenceID = (Guid)dr["filereferenceid"];
                                    _FarmContactID = (Guid)dr["farmcontactid"];
                                    _FarmID = (Guid)dr["farmid"];

                                    Int64 DeletedTemp = (Int64)dr["deleted"];
                                    // Any nonzero stored value counts as deleted.
                                    Deleted = DeletedTemp == 0 ? false : true;
                                    RetVal = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }


            if (RetVal == false)
            {
                ClearObject();
            }

            return RetVal;
        }

        /// <summary>
        /// Resets the ID and all loaded fields, and sets ReportDate back to the current UTC time.
        /// ExistsInDatabase isn't changed here.
        /// </summary>
        void ClearObject()
        {
            VariableRateMapReportPDFID = Guid.Empty;
            VariableRateMapReportID = Guid.Empty;
            _ReportDate = DateTime.UtcNow;
            _FileReferenceID = Guid.Empty;
            _FarmContactID = Guid.Empty;
            _FarmID = Guid.Empty;
            Deleted = false;
        }

        #endregion

        #region Save

        /// <summary>
        /// Always records a new revision. Exceptions propagate to the caller.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Assigns a GUID if none is set and checks for that ID under the lock. It then releases
        /// the lock before calling UpdateSaved or InsertNew, each of which takes the lock again for
        /// its own write.
        /// </summary>
        void SaveObject(bool AddRevision)
        {
            if (VariableRateMapReportPDFID == Guid.Empty)
            {
                VariableRateMapReportPDFID = Guid.NewGuid();
            }

            bool ExistsInDB = false;
            lock (typeof(DatabaseLocker))
            {
                string query = "Select variableratemapreportpdfid From variableratemapreportpdfs WHERE variableratemapreportpdfid=@variableratemapreportpdfid";
                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@variableratemapreportpdfid", VariableRateMapReportPDFID);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                ExistsInDB = true;
                            }
                        }
                    }
                    cnn.Close();
                }
            }

            if (ExistsInDB == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

        }

        public void Save(Revision rev)
        {

        }

        /// <summary>
        /// Rewrites the report ID, date ticks, file reference, farm contact and farm of the
        /// existing row. The deleted column isn't in the SET list, so it keeps its stored value.
        /// When asked, NewRevision is called before the lock is taken.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE variableratemapreportpdfs SET variableratemapreportid=@variableratemapreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,farmid=@farmid  WHERE variableratemapreportpdfid=@variableratemapreportpdfid;";


                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {

                        cmd.Parameters.AddWithValue("@variableratemapreportid", VariableRateMapReportID);
                        // The date is stored as its Ticks count, the same Int64 form that Load
                        // rebuilds.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);

                        cmd.Parameters.AddWithValue("@variableratemapreportpdfid", VariableRateMapReportPDFID);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Writes all seven columns, including the current Deleted flag encoded as 1 or 0. If the
        /// primary key already exists, ExecuteNonQuery throws and the exception propagates.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {

                string query = "INSERT INTO variableratemapreportpdfs (variableratemapreportpdfid,deleted,variableratemapreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@variableratemapreportpdfid,@deleted,@variableratemapreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {
                        cmd.Parameters.AddWithValue("@variableratemapreportpdfid", VariableRateMapReportPDFID);
                        Int64 DeletedTemp = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", DeletedTemp);
                        cmd.Parameters.AddWithValue("@variableratemapreportid", VariableRateMapReportID);
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        #endregion

        #region Delete

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Performs a soft delete: the stored row gets deleted = 1, and a deleted revision is
        /// recorded first when AddRevision is true. ClearObject runs right after the update, so
        /// afterwards every in-memory field, the ID included, is empty and only Deleted = true
        /// remains set. If the update throws, Deleted stays unchanged.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            lock (typeof(DatabaseLocker))
            {

                string query = "Update variableratemapreportpdfs set deleted = 1 WHERE variableratemapreportpdfid=@variableratemapreportpdfid";
                using (var cnn = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new System.Data.SQLite.SQLiteCommand(query, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@variableratemapreportpdfid", VariableRateMapReportPDFID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    cnn.Close();
                }
            }

            Deleted = true;
        }

        #endregion
    }

    #endregion
}
