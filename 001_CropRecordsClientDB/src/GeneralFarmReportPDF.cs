/*
 * Maps one row of the generalfarmreportpdfs SQLite table to an object that can be loaded by ID,
 * saved as an insert or an update, and soft-deleted. Each database step opens its own connection
 * inside a lock on the DatabaseLocker type, so within the process only one step that takes that
 * lock runs at a time. Save first checks whether the row's ID already exists and then takes the
 * UPDATE or INSERT path, and each path can record a revision before it writes. Dates are stored as
 * tick counts and read back as UTC, and a failed load resets every field to its default.
 */
using CropRecordsClientDB.Database;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class GeneralFarmReportPDF : BaseRow, IGeneralFarmReportPDF
    {

        public Guid GeneralFarmReportPDFID { get; set; } = Guid.Empty;

        public Guid GeneralFarmReportID { get; set; } = Guid.Empty;

        /// <summary>
        /// Defaults to the current UTC time when no row is loaded, and ClearObject resets it the
        /// same way, so an object with no loaded row never carries DateTime.MinValue.
        /// </summary>
        private DateTime _ReportDate = DateTime.UtcNow;
        public DateTime ReportDate { get => _ReportDate; set => _ReportDate = value; }

        private Guid _FileReferenceID = Guid.Empty;
        public Guid FileReferenceID { get => _FileReferenceID; set => _FileReferenceID = value; }

        private Guid _FarmContactID = Guid.Empty;
        public Guid FarmContactID { get => _FarmContactID; set => _FarmContactID = value; }

        private Guid _FarmID = Guid.Empty;
        public Guid FarmID { get => _FarmID; set => _FarmID = value; }

        /// <summary>
        /// Each read builds a new Farm_Desktop from DBInfo and the stored FarmID, so repeated reads
        /// never share an instance; setting null stores Guid.Empty instead of dereferencing the
        /// value.
        /// </summary>
        public  Farm_Desktop? Farm { get {return new Farm_Desktop(DBInfo, _FarmID); } set {
                if(value != null)
                    _FarmID = value.FarmID; 
                else 
                    _FarmID = Guid.Empty; } }

        /// <summary>
        /// Gives the base class this table's primary key, GeneralFarmReportPDFID.
        /// </summary>
        public override Guid RowID()
        {
            return GeneralFarmReportPDFID;
        }

        /// <summary>
        /// Creates an empty object bound to dbinfo; init sets the inherited TableName and
        /// ObjectName that identify this table.
        /// </summary>
        public GeneralFarmReportPDF(DBInfo dbinfo) {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// The ID passed here is matched against generalfarmreportpdfid; if no row matches, the
        /// object ends up cleared with GeneralFarmReportPDFID set to Guid.Empty instead of keeping
        /// the requested ID.
        /// </summary>
        public GeneralFarmReportPDF(DBInfo dbinfo, Guid GeneralFarmReportID)
        {
            init();
            DBInfo = dbinfo;
            Load(GeneralFarmReportID);
        }

        void init()
        {
            TableName = "generalfarmreportpdfs";
            ObjectName = "generalfarmreportpdf";
        }

        /// <summary>
        /// Returns true only when the ID is non-empty and a matching row is found; an empty ID
        /// skips the query entirely, and both failure cases fall through to ClearObject.
        /// </summary>
        private Boolean Load(Guid generalfarmreportpdfID)
        {
            Boolean Successfull = false;
            if (generalfarmreportpdfID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sSQL = "SELECT * FROM generalfarmreportpdfs WHERE generalfarmreportpdfid=@generalfarmreportpdfid";

                    using (SQLiteConnection cn = new(DBInfo.ConnectionString))
                    {
                        cn.Open();

                        using (SQLiteCommand cmd = new(sSQL, cn))
                        {
                            cmd.Parameters.AddWithValue("@generalfarmreportpdfid", generalfarmreportpdfID);

                            // Create DataAdapter and DataTable
                            using (SRSQLiteDataAdapter da = new(cmd, TimingLogger))
                            {
                                DataTable dataTable = new();

                                da.Fill(dataTable);

                                // Only the first row is read; the primary key on
                                // generalfarmreportpdfid limits the result to at most one row.
                                if (dataTable is not null && dataTable.Rows.Count > 0)
                                {
                                    DataRow dr = dataTable.Rows[0];
                                    GeneralFarmReportPDFID = generalfarmreportpdfID;

                                    GeneralFarmReportID = (Guid)dr["generalfarmreportid"];
                                    // reportdate holds DateTime.Ticks as a 64-bit integer, so this
                                    // cast to long must match what the save paths write; for
                                    // example, a stored 638000000000000000 is rebuilt as that many
                                    // ticks tagged as UTC.
                                    _ReportDate = new DateTime((long)dr["reportdate"], DateTimeKind.Utc);
                                 
                                    _FileReferenceID = (Guid)dr["filereferenceid"];

                                    _FarmContactID = (Guid)dr["farmcontactid"];

                                    _FarmID = (Guid)dr["farmid"];

                                    // SQLite returns INTEGER columns as long, so deleted is
                                    // unboxed as long, and any non-zero value counts as deleted.
                                    long deleted = (long)dr["deleted"];
                                    Deleted = deleted != 0;

                                    Successfull = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        cn.Close();
                    }
                }
            }
            if (!Successfull)
            {
                ClearObject();
            }
            return Successfull;
        }

        /// <summary>
        /// Resets every field to its default, including the primary key, so a later Save on a
        /// cleared object generates a new ID.
        /// </summary>
        private void ClearObject()
        {
            GeneralFarmReportPDFID = Guid.Empty;
            GeneralFarmReportID = Guid.Empty;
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
        /// Assigns a new GUID first when the ID is empty, so the existence check below can find a
        /// row only for an ID that was already set or loaded.
        /// </summary>
        private void SaveObject(Boolean AddRevision)
        {
            if (GeneralFarmReportPDFID == Guid.Empty)
            {
                GeneralFarmReportPDFID = Guid.NewGuid();
            }

            // Exists chooses between UpdateSaved and InsertNew, and it becomes true only when the
            // SELECT returns a row.
            Boolean Exists = false;
            lock (typeof(DatabaseLocker))
            {
                string sSQL = "Select generalfarmreportpdfid From generalfarmreportpdfs WHERE generalfarmreportpdfid=@generalfarmreportpdfid";

                using (SQLiteConnection cn = new(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new(sSQL, cn))
                    {
                        cn.Open();

                        cmd.Parameters.AddWithValue("@generalfarmreportpdfid", GeneralFarmReportPDFID);

                        // Create DataAdapter and DataTable
                        using (SRSQLiteDataAdapter da = new(cmd, TimingLogger))
                        {
                            DataTable dataTable = new();

                            da.Fill(dataTable);

                            if (dataTable is not null && dataTable.Rows.Count > 0)
                            {
                                Exists = true;
                            }
                        }
                    }

                    cn.Close();
                }

            }
            if (Exists)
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
        /// Writes every column except deleted, so an update leaves the stored soft-delete flag as
        /// it was; when a revision is requested, it is created before the row changes.
        /// </summary>
        private void UpdateSaved(Boolean AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string sSQL = "UPDATE generalfarmreportpdfs SET generalfarmreportid=@generalfarmreportid,reportdate=@reportdate,filereferenceid=@filereferenceid,farmcontactid=@farmcontactid,farmid=@farmid  WHERE generalfarmreportpdfid=@generalfarmreportpdfid;";

                using (SQLiteConnection cn = new(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new(sSQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@generalfarmreportid", GeneralFarmReportID);
                        // Written as Ticks to match the long that Load reads back.
                        cmd.Parameters.AddWithValue("@reportdate", _ReportDate.Ticks);
                        cmd.Parameters.AddWithValue("@filereferenceid", _FileReferenceID);
                        cmd.Parameters.AddWithValue("@farmcontactid", _FarmContactID);
                        cmd.Parameters.AddWithValue("@farmid", _FarmID);
                        cmd.Parameters.AddWithValue("@generalfarmreportpdfid", GeneralFarmReportPDFID);
                        cmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Unlike the update, the insert writes the Deleted flag, converted to 1 or 0 because the
        /// column is INTEGER.
        /// </summary>
        private void InsertNew(Boolean AddRevision)
        {

            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string sSQL = "INSERT INTO generalfarmreportpdfs (generalfarmreportpdfid,deleted,generalfarmreportid,reportdate,filereferenceid,farmcontactid,farmid) VALUES (@generalfarmreportpdfid,@deleted,@generalfarmreportid,@reportdate,@filereferenceid,@farmcontactid,@farmid);";

                using (SQLiteConnection cn = new(DBInfo.ConnectionString))
                {
                    cn.Open();

                    using (SQLiteCommand cmd = new(sSQL, cn))
                    {
                        cmd.Parameters.AddWithValue("@generalfarmreportpdfid", GeneralFarmReportPDFID);

                        long deleted = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deleted);

                        cmd.Parameters.AddWithValue("@generalfarmreportid", GeneralFarmReportID);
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
        /// Soft-deletes by setting deleted to 1 instead of removing the row; when a revision is
        /// requested, NewDeletedRevision records it first.
        /// </summary>
        public void Delete(Boolean AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string sSQL = "Update generalfarmreportpdfs set deleted = 1 WHERE generalfarmreportpdfid=@generalfarmreportpdfid";

                using (SQLiteConnection cn = new(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new(sSQL, cn))
                    {
                        cn.Open();
                        cmd.Parameters.AddWithValue("@generalfarmreportpdfid", GeneralFarmReportPDFID);
                        cmd.ExecuteNonQuery();
                        // ClearObject runs only after the UPDATE has used GeneralFarmReportPDFID,
                        // because it resets that ID to Guid.Empty; afterwards the object holds
                        // none of the deleted row's fields.
                        ClearObject();
                    }

                    cn.Close();
                }
            }
            // Set after ClearObject, which resets Deleted to false, so the object in memory
            // reports itself as deleted.
            Deleted = true;
        }
    }


}
