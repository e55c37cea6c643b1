/*
 * Maps one row of the soiltestreportpdfs SQLite table, which ties a soil test report to a stored
 * file, a farm contact and a farm. The ID constructor loads the row through Load and falls back to
 * a cleared object when the ID is empty or not found. Save queries for the ID first and then runs
 * either an UPDATE or an INSERT. Delete flags the row instead of removing it. Every database step
 * takes the same lock on typeof(DatabaseLocker) and opens its own connection from
 * DBInfo.ConnectionString.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SoilTestReportPDF : BaseRow, ISoilTestReportPDF
    {
        /// <summary>
        /// Returns the row's own ID, which is Guid.Empty until a load finds the row or SaveObject
        /// assigns a new one.
        /// </summary>
        public override Guid RowID() { return _SoilTestReportPDFID; }

        #region Variables

        #region Guids

        private Guid _SoilTestReportPDFID = System.Guid.Empty;
        private Guid _SoilTestReportID = System.Guid.Empty;
        /// <summary>
        /// Defaults to the moment of construction, so an object saved without an explicit date
        /// stores the time it was created.
        /// </summary>
        private DateTime _ReportDate = DateTime.UtcNow;
        private Guid _FileReferenceID = System.Guid.Empty;
        private Guid _FarmContactID = System.Guid.Empty;
        private Guid _FarmID = System.Guid.Empty;
        #endregion

        #endregion

        #region  Properties

        #region GUIDs

        public Guid SoilTestReportPDFID
        {
            get
            {
                return _SoilTestReportPDFID;
            }

            set
            {
                _SoilTestReportPDFID = value;
            }
        }

        public Guid SoilTestReportID
        {
            get
            {
                return _SoilTestReportID;
            }
            set
            {
                _SoilTestReportID = value;
            }
        }
        #endregion

        #region DateTimes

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
        #endregion

        #endregion

        #region Guids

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

        #endregion


        #region objects
        /// <summary>
        /// Each get builds a fresh Farm_Desktop from _FarmID, so edits to the returned object do
        /// not change this row; assigning null stores Guid.Empty.
        /// </summary>
        public Farm_Desktop Farm
        {
            get
            {
                return new Farm_Desktop(this.DBInfo, _FarmID);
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

        /// <summary>
        /// Creates a blank object without reading the database; Save gives it a new ID if none has
        /// been set.
        /// </summary>
        public SoilTestReportPDF(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// init and DBInfo must be set before Load, because Load reads DBInfo.ConnectionString.
        /// </summary>
        public SoilTestReportPDF(DBInfo dbinfo, Guid SoilTestReportID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(SoilTestReportID);
        }

        void init()
        {
            TableName = "soiltestreportpdfs";
            ObjectName = "soiltestreportpdf";
        }

        #endregion

        #region ProtectedMethods

        #region Load/Clear
        /// <summary>
        /// Will load the object from the database.
        /// </summary>
        /// <param name="soiltestreportpdfID">The ID to load</param>
        /// <returns>True if the ID already exists in the database. False otherwise.</returns>
        private bool Load(Guid soiltestreportpdfID)
        {
            //Returns true if an existing object is loaded, false if the object is new (or didn't exist).
            bool Success = false;

            // An empty ID skips the query entirely and falls through to ClearObject, so Load
            // returns false.
            if (soiltestreportpdfID != Guid.Empty)
            {
                // Every method here locks the same Type object, so this class's reads and writes
                // run one at a time within the process.
                lock (typeof(DatabaseLocker))
                {
                    string sqlquery = "SELECT * FROM soiltestreportpdfs WHERE soiltestreportpdfid=@soiltestreportpdfid";



                    using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                    {

                        Connection.Open();
                        using (SQLiteCommand Command = new SQLiteCommand(sqlquery, Connection))
                        {
                            Command.Parameters.AddWithValue("@soiltestreportpdfid", soiltestreportpdfID);

                            using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(Command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                adapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    _SoilTestReportPDFID = soiltestreportpdfID;
                                    _SoilTestReportID = (Guid)row["soiltestreportid"];
                                    // reportdate holds DateTime ticks: for example,
                                    // 1,296,000,000,000 is 36 hours after DateTime.MinValue and
                                    // comes back with Kind Utc.
                                    _ReportDate = new DateTime((Int64)row["reportdate"], DateTimeKind.Utc);
                                    _FileReferenceID = (Guid)row["filereferenceid"];
                                    _FarmContactID = (Guid)row["farmcontactid"];
                                    _FarmID = (Guid)row["farmid"];

                                    // deleted is stored as an integer, and any non-zero value, not
                                    // only 1, reads as deleted.
                                    Int64 deleted = (Int64)row["deleted"];
                                    Deleted = deleted != 0;

                                    Success = true;
                                    ExistsInDatabase = true;
                                }

                            }
                        }
                        Connection.Close();
                    }
                }
            }
            // A missing row also clears the object, including the ID that was passed in, so a
            // caller that needs that ID must set it again.
            if (!Success)
            {
                ClearObject();
            }
            return Success;
        }

        /// <summary>
        /// clears the object to the blank state
        /// </summary>
        private void ClearObject()
        {
            _SoilTestReportPDFID = System.Guid.Empty;
            _SoilTestReportID = System.Guid.Empty;
            // Resets to the current time, the same way the field initialiser does, rather than to
            // a fixed value.
            _ReportDate = DateTime.UtcNow;
            _FileReferenceID = System.Guid.Empty;
            _FarmContactID = System.Guid.Empty;
            _FarmID = System.Guid.Empty;
            Deleted = false;
        }

        #endregion

        #region Save


        /// <summary>
        /// Will save the object to the database.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        private void SaveObject(bool AddRevision)
        {
            // A new object gets its ID here, before the existence check, so the check on a fresh
            // Guid finds no row and the object is inserted.
            if (_SoilTestReportPDFID == Guid.Empty)
            {
                _SoilTestReportPDFID = Guid.NewGuid();
            }

            bool rowalreadyexists = false;
            lock (typeof(DatabaseLocker))
            {
                // Only the ID column is read; whether any row comes back decides between
                // UpdateSaved and InsertNew.
                string sqlquery = "Select soiltestreportpdfid From soiltestreportpdfs WHERE soiltestreportpdfid=@soiltestreportpdfid";

                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand Command = new SQLiteCommand(sqlquery, Connection))
                {
                    Connection.Open();
                    Command.Parameters.AddWithValue("@soiltestreportpdfid", _SoilTestReportPDFID);

                    using (SRSQLiteDataAdapter adapter = new SRSQLiteDataAdapter(Command, TimingLogger))
                    {
                        DataTable dt = new DataTable();
                        adapter.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            rowalreadyexists = true;
                        }
                    }
                    Connection.Close();
                }
            }

            if (rowalreadyexists)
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
        /// When the object already exists in the database will use this method to save the data.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // When AddRevision is true, the revision is created before the row is written.
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {

                string sqlquery = "UPDATE soiltestreportpdfs SET soiltestreportid=@soiltestreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,farmid=@farmid " +
                    " WHERE soiltestreportpdfid=@soiltestreportpdfid;";

                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand Command = new SQLiteCommand(sqlquery, Connection))
                {
                    Connection.Open();
                    Command.Parameters.AddWithValue("@soiltestreportid", _SoilTestReportID);
                    // Written as Ticks so the value round-trips through the INTEGER column that
                    // Load reads with new DateTime(ticks, Utc).
                    Command.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    Command.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                    Command.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    Command.Parameters.AddWithValue("@farmid", _FarmID);
                    Command.Parameters.AddWithValue("@soiltestreportpdfid", _SoilTestReportPDFID);

                    Command.ExecuteNonQuery();
                }
                ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// When the object doesn't already exist in the db will use this method to save the data.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sqlquery = "INSERT INTO soiltestreportpdfs (soiltestreportpdfid,deleted,soiltestreportid,reportdate,filereferenceid,farmcontactid,farmid) " +
                    "VALUES (@soiltestreportpdfid,@deleted,@soiltestreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand Command = new SQLiteCommand(sqlquery, Connection))
                {
                    Connection.Open();

                    Command.Parameters.AddWithValue("@soiltestreportpdfid", _SoilTestReportPDFID);
                    // SQLite gets 1 for true and 0 for false, the encoding Load reads back.
                    Int64 deleted = Deleted ? 1 : 0;
                    Command.Parameters.AddWithValue("@deleted", deleted);
                    Command.Parameters.AddWithValue("@soiltestreportid", _SoilTestReportID);
                    Command.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                    Command.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                    Command.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                    Command.Parameters.AddWithValue("@farmid", _FarmID);


                    Command.ExecuteNonQuery();
                }
                ExistsInDatabase = true;
            }
        }
        #endregion

        #region Delete

        /// <summary>
        /// Will delete the object from the database.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Will delete the object from the database.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            // When AddRevision is true, the deletion revision is recorded before the row is
            // flagged.
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // A soft delete: the row stays in the table with deleted = 1, so Load still finds
                // it and reports Deleted as true.
                string sqlquery = "Update soiltestreportpdfs set deleted = 1 WHERE soiltestreportpdfid=@soiltestreportpdfid";

                using (SQLiteConnection Connection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand Command = new SQLiteCommand(sqlquery, Connection))
                    {
                        Connection.Open();
                        Command.Parameters.AddWithValue("@soiltestreportpdfid", _SoilTestReportPDFID);

                        Command.ExecuteNonQuery();
                        // ClearObject empties every field, ID included, so after Delete this
                        // instance no longer points at the row.
                        ClearObject();
                    }
                    Connection.Close();
                }
            }
            // Set after ClearObject, which resets Deleted to false; the other order would leave
            // the object marked as not deleted.
            Deleted = true;
        }


        #endregion

        #endregion
    }
}
