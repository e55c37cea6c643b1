/*
 * Maps one row of the fertilityplanreportpdfs SQLite table onto an object and writes it back, and
 * adds a lightweight field-only copy for batched inserts. The full class reads a row by id in its
 * constructor and keeps the columns in private fields. On Save it checks whether the id is already
 * stored and chooses between UPDATE and INSERT; Delete only sets the deleted column to 1. Every
 * database step opens its own connection inside a lock on typeof(DatabaseLocker), so these calls
 * are serialized with any other code locking the same type. ReportDate is stored as DateTime ticks
 * and read back as UTC, and the FastUpdate class fills a reusable parameterized INSERT OR REPLACE
 * command from public fields.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FertilityPlanReportPDF : BaseRow, CropRecordsPCL.Models.IFertilityPlanReportPDF
    {
        /// <summary>
        /// Returns the private id, which is Guid.Empty until Load finds a row, the setter assigns
        /// one or SaveObject generates one.
        /// </summary>
        public override Guid RowID() { return _FertilityPlanReportPDFID; }
        private Guid _FertilityPlanReportPDFID = Guid.Empty;
        private Guid _FertilityPlanID = Guid.Empty;
        /// <summary>
        /// Defaults to the moment the object is built, in UTC, and ClearObject resets it the same
        /// way, so an unloaded object carries the current time rather than DateTime.MinValue.
        /// </summary>
        private DateTime _ReportDate = DateTime.UtcNow;
        private Guid _FileReferenceID = Guid.Empty;
        private Guid _FarmContactID = Guid.Empty;
        private Guid _FarmID = Guid.Empty;

        public Guid FertilityPlanReportPDFID
        {
            get { return _FertilityPlanReportPDFID; }
            set { _FertilityPlanReportPDFID = value; }
        }
        public Guid FertilityPlanID
        {
            get { return _FertilityPlanID; }
            set { _FertilityPlanID = value; }
        }
        public DateTime ReportDate
        {
            get { return _ReportDate; }
            set { _ReportDate = value; }
        }
        public Guid FileReferenceID
        {
            get { return _FileReferenceID; }
            set { _FileReferenceID = value; }
        }
        public Guid FarmContactID
        {
            get { return _FarmContactID; }
            set { _FarmContactID = value; }
        }
        public Guid FarmID
        {
            get { return _FarmID; }
            set { _FarmID = value; }
        }

        /// <summary>
        /// The getter builds a new Farm_Desktop from DBInfo and _FarmID on every read, so each read
        /// returns a separate instance; the setter keeps only the id, and null clears it to
        /// Guid.Empty.
        /// </summary>
        public Farm_Desktop Farm
        {
              get { return new Farm_Desktop(DBInfo, _FarmID); }
              set
              {
                  if (value != null)
                  {
                      this._FarmID = value.FarmID;
                  }
                  else
                  {
                      this._FarmID = Guid.Empty;
                  }
              }
        }

        /// <summary>
        /// DBInfo is set here because Load, Save and Delete each open their connection from
        /// DBInfo.ConnectionString.
        /// </summary>
        public FertilityPlanReportPDF(DBInfo dbinfo) 
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row at once; if the id is Guid.Empty or no row matches, Load clears every
        /// field including the id, so a caller that needs the id kept must assign
        /// FertilityPlanReportPDFID afterwards, as the factory and sync code do.
        /// </summary>
        public FertilityPlanReportPDF(DBInfo dbinfo, Guid adjacentCropReportID)
        {
            init();
            DBInfo = dbinfo;
            Load(adjacentCropReportID);

        }

        /// <summary>
        /// Both constructors call this first, so TableName and ObjectName are in place before Load
        /// runs.
        /// </summary>
        private void init()
        {
            TableName = "fertilityplanreportpdfs";
            ObjectName = "fertilityplanreportpdf";
        }

        /// <summary>
        /// Reads one row by id into the fields and reports whether it was found; Guid.Empty skips
        /// the query, only the first returned row is used, and on any miss ClearObject resets the
        /// fields while ExistsInDatabase is left as it was.
        /// </summary>
        private bool Load(Guid fertilityplanreportpdfID)
        {
            bool retval = false;
            if (fertilityplanreportpdfID != Guid.Empty)
            {
                // The same lock that SaveObject, UpdateSaved, InsertNew and Delete take, so reads
                // and writes through this class do not overlap within the process.
                lock (typeof(DatabaseLocker))
                {
                    String sqlstr = "SELECT * FROM fertilityplanreportpdfs WHERE fertilityplanreportpdfid=@fertilityplanreportpdfid";
                    using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sqlstr, cn))
                        {
                            cmd.Parameters.AddWithValue("@fertilityplanreportpdfid", fertilityplanreportpdfID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                using (DataTable dt = new DataTable())
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];
                                        //Read data
                                        _FertilityPlanReportPDFID = fertilityplanreportpdfID;
                        _FertilityPlanID = (Guid)dr["fertilityplanid"];
                        // reportdate holds DateTime.Ticks as a 64-bit integer in 100-nanosecond
                        // units and is rebuilt with Kind Utc whatever Kind it had when saved, so a
                        // Local value comes back as the same clock reading labelled UTC.
                        _ReportDate = new DateTime((Int64)dr["reportdate"], DateTimeKind.Utc);
                        _FileReferenceID = (Guid)dr["filereferenceid"];
                        _FarmContactID = (Guid)dr["farmcontactid"];
                        _FarmID = (Guid)dr["farmid"];
                                        // The deleted column is an integer flag: 0 reads as false
                                        // and any other value as true; these casts throw
                                        // InvalidCastException if a column holds NULL.
                                        Int64 deletedNum = (Int64)dr["deleted"];
                                        Deleted = deletedNum == 0 ? false : true;

                                        retval = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            if (!retval)
            {
                ClearObject();
            }
            return retval;
        }

        /// <summary>
        /// Resets the row fields to the defaults of a new object, including a fresh UtcNow report
        /// date and Deleted false; ExistsInDatabase and DBInfo are not touched.
        /// </summary>
        void ClearObject()
        {
            _FertilityPlanReportPDFID = Guid.Empty;
            _FertilityPlanID = Guid.Empty;
            _ReportDate = DateTime.UtcNow;
            _FileReferenceID = Guid.Empty;
            _FarmContactID = Guid.Empty;
            _FarmID = Guid.Empty;
            Deleted = false;
        }

        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Assigns a new GUID when the id is still empty, then queries for that id with no filter
        /// on deleted, so soft-deleted rows count as existing; a match leads to UpdateSaved,
        /// otherwise InsertNew runs.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (_FertilityPlanReportPDFID == Guid.Empty) _FertilityPlanReportPDFID = Guid.NewGuid();
            bool shouldupdate = false;
            lock (typeof(DatabaseLocker))
            {
                String ShouldUpdateST = "Select fertilityplanreportpdfid From fertilityplanreportpdfs WHERE fertilityplanreportpdfid=@fertilityplanreportpdfid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(ShouldUpdateST, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@fertilityplanreportpdfid", _FertilityPlanReportPDFID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            using (DataTable dt = new DataTable())
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    shouldupdate = true;
                                }
                            }
                        }
                    }
                    cn.Close();
                }
            }
            if (shouldupdate)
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
        /// Writes every data column except deleted, so an update never changes the soft-delete
        /// flag; only Delete sets it after insertion. When AddRevision is true, NewRevision runs
        /// before the write.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) NewRevision();
            lock (typeof(DatabaseLocker))
            {
                String updatestr = "UPDATE fertilityplanreportpdfs SET fertilityplanid=@fertilityplanid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,farmid=@farmid "
                                + " WHERE fertilityplanreportpdfid=@fertilityplanreportpdfid;";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(updatestr, cn))
                    {
                        cmd.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                        // Ticks are stored as they are, matching the Int64 read back in Load.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@fertilityplanreportpdfid", _FertilityPlanReportPDFID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Inserts the full row, with deleted written as 1 when Deleted is true and 0 otherwise,
        /// the same encoding Load reads.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) NewRevision();
            lock (typeof(DatabaseLocker))
            {
                String insertst = "INSERT INTO fertilityplanreportpdfs (fertilityplanreportpdfid,deleted,fertilityplanid,reportdate,filereferenceid,farmcontactid,farmid)"
                                + " VALUES (@fertilityplanreportpdfid,@deleted,@fertilityplanid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(insertst, cn))
                    {
                        cmd.Parameters.AddWithValue("@fertilityplanreportpdfid", _FertilityPlanReportPDFID);
                        long DeletedNum = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", DeletedNum);
                        cmd.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                ExistsInDatabase = true;
            }
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: marks the stored row with deleted = 1 instead of removing it, optionally
        /// recording a deleted revision first; ClearObject then wipes the in-memory fields, the id
        /// included, so the object no longer refers to that row.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                String deletestr = "Update fertilityplanreportpdfs set deleted = 1 WHERE fertilityplanreportpdfid=@fertilityplanreportpdfid";
                using (SQLiteConnection cn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(deletestr, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@fertilityplanreportpdfid", _FertilityPlanReportPDFID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    cn.Close();
                }
            }
            // Must come after ClearObject, which resets Deleted to false.
            Deleted = true;
        }
    }

    /// <summary>
    /// Plain field holder for one row in batched writes, where the caller supplies an open
    /// connection through a command wrapper; it does no reads and takes no lock of its own.
    /// </summary>
    public class FertilityPlanReportPDF_FastUpdate : IBaseRow_FastUpdate

    {
        public bool Deleted;
        public Guid FertilityPlanReportPDFID = Guid.Empty;
        public Guid FertilityPlanID = Guid.Empty;
        /// <summary>
        /// Any instance whose date is not assigned, such as one built for a deletion, stores its
        /// construction time.
        /// </summary>
        public DateTime ReportDate = DateTime.UtcNow;
        public Guid FileReferenceID = Guid.Empty;
        public Guid FarmContactID = Guid.Empty;
        public Guid FarmID = Guid.Empty;

        public string TableName { get; set; } = "fertilityplanreportpdfs";
        public Guid UniqueRowID { get { return FertilityPlanReportPDFID; } }
        /// <summary>
        /// Reference Only
        /// Uses SQLiteCommand, SQLiteParameter
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other wrapper type. With ReuseCommand
            // false, an existing Cmd1 is disposed and replaced by a new command holding this
            // statement and seven parameters. With ReuseCommand true, Cmd1 is used as it is, so an
            // earlier call with false must have prepared it for this same statement.
            CommandWrapperSQLite SQLiteCommandWrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand theCommand = SQLiteCommandWrapper.Cmd1;
            if (!ReuseCommand)
            {
                if (SQLiteCommandWrapper.Cmd1 == null)
                {
                    SQLiteCommandWrapper.Cmd1 = SQLiteCommandWrapper.Connection.CreateCommand();
                }
                else
                {
                    SQLiteCommandWrapper.Cmd1.Dispose();
                    SQLiteCommandWrapper.Cmd1 = SQLiteCommandWrapper.Connection.CreateCommand();
                }
                theCommand = SQLiteCommandWrapper.Cmd1;
                theCommand.Parameters.Clear();
                // INSERT OR REPLACE lets one statement serve both new and already stored ids when
                // the id column has a unique or primary key constraint; unlike UpdateSaved, this
                // path also overwrites deleted.
                String commandText = "INSERT OR REPLACE INTO fertilityplanreportpdfs (fertilityplanreportpdfid,deleted,fertilityplanid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@fertilityplanreportpdfid,@deleted,@fertilityplanid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";
                theCommand.CommandText = commandText;

                SQLiteParameter fertilityplanreportpdfid_param = theCommand.CreateParameter();
                SQLiteParameter deleted_param = theCommand.CreateParameter();
                SQLiteParameter fertilityplanid_param = theCommand.CreateParameter();
                SQLiteParameter reportdate_param = theCommand.CreateParameter();
                SQLiteParameter filereferenceid_param = theCommand.CreateParameter();
                SQLiteParameter farmcontactid_param = theCommand.CreateParameter();
                SQLiteParameter farmid_param = theCommand.CreateParameter();

                fertilityplanreportpdfid_param.ParameterName = "@fertilityplanreportpdfid";
                deleted_param.ParameterName = "@deleted";
                fertilityplanid_param.ParameterName = "@fertilityplanid";
                reportdate_param.ParameterName = "@reportdate";
                filereferenceid_param.ParameterName = "@filereferenceid";
                farmcontactid_param.ParameterName = "@farmcontactid";
                farmid_param.ParameterName = "@farmid";

                // The adding order fixes the positions 0 to 6 used below, so these lines and the
                // indexes must change together.
                theCommand.Parameters.Add(fertilityplanreportpdfid_param);
                theCommand.Parameters.Add(deleted_param);
                theCommand.Parameters.Add(fertilityplanid_param);
                theCommand.Parameters.Add(reportdate_param);
                theCommand.Parameters.Add(filereferenceid_param);
                theCommand.Parameters.Add(farmcontactid_param);
                theCommand.Parameters.Add(farmid_param);
            }
            // Values are bound by position on every call, so a reused command needs only these
            // assignments.
            theCommand.Parameters[0].Value = FertilityPlanReportPDFID;
            long DeletedNum = Deleted == true ? 1 : 0;
            theCommand.Parameters[1].Value = DeletedNum;
            theCommand.Parameters[2].Value = FertilityPlanID;
            theCommand.Parameters[3].Value = ReportDate.Ticks;
            theCommand.Parameters[4].Value = FileReferenceID;
            theCommand.Parameters[5].Value = FarmContactID;
            theCommand.Parameters[6].Value = FarmID;
            theCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares table names only, so any two rows of this table compare equal whatever their
        /// ids.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

}
