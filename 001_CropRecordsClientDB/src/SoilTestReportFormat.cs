/*
 * Maps one row of the soiltestreportformats SQLite table onto an object that loads, saves and
 * soft-deletes itself. The row holds a contact, a description, an obsolete flag and a layout kept
 * as JSON text. Every database step locks on typeof(DatabaseLocker) and opens its own connection
 * from DBInfo.ConnectionString. None of these steps catches exceptions, so database errors reach
 * the caller. Saving checks whether the key already exists and then updates or inserts, and the
 * stored JSON is read through soilTestReportFormat_Data, which converts older format versions to
 * the version 2 shape.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class SoilTestReportFormat : BaseRow, ISoilTestReportFormat
    {
        /// <summary>
        /// These fields back the public properties directly. The ID stays Guid.Empty until Load
        /// finds a row or a save generates one.
        /// </summary>
        private Guid _SoilTestReportFormatID = Guid.Empty;
        private Guid _ContactID = Guid.Empty;
        private string _Description = "";
        private string _Format = "";
        private bool _Obsolete = false;

        #region Initialize
        public override Guid RowID()
        {
            return _SoilTestReportFormatID;
        }
        public Guid SoilTestReportFormatID
        {
            get { return _SoilTestReportFormatID; }
            set { _SoilTestReportFormatID = value; }
        }
        public Guid ContactID
        {
            get { return _ContactID; }
            set { _ContactID = value; }
        }
        /// <summary>
        /// The getter constructs a new Contact on every read. The setter ignores null and keeps the
        /// current ContactID.
        /// </summary>
        public Contact Contact
        {
            get { return new Contact(DBInfo, _ContactID); }
            set { if (value != null) { _ContactID = value.ContactID; } }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }
        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }
        public SoilTestReportFormat(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// DBInfo must be set before Load opens its connection. When no row matches, every field is
        /// cleared, including the ID that was passed in.
        /// </summary>
        public SoilTestReportFormat(DBInfo dbinfo, Guid SoilTestReportFormatID)
        {
            init();
            DBInfo = dbinfo;
            Load(SoilTestReportFormatID);
        }

        void init()
        {
            TableName = "soiltestreportformats";
            ObjectName = "soiltestreportformat";
        }

        #endregion
        /// <summary>
        /// Re-reads the current ID from the table, discarding unsaved edits. If the row is not
        /// found, the object is cleared and false is returned.
        /// </summary>
        public bool Reload()
        {
            return Load(_SoilTestReportFormatID);
        }
        #region Load/Save
        /// <summary>
        /// Returns true only for a found row, which sets the ID and all other fields. Guid.Empty
        /// skips the query, and any miss clears the object.
        /// </summary>
        bool Load(Guid soiltestreportformatID)
        {
            bool found = false;
            if (soiltestreportformatID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string qry = @"SELECT * FROM soiltestreportformats WHERE soiltestreportformatid=@soiltestreportformatid";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                        {
                            cmd.Parameters.AddWithValue("@soiltestreportformatid", soiltestreportformatID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,TimingLogger))
                            {

                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _SoilTestReportFormatID = soiltestreportformatID;
                                    _ContactID = (Guid)dr["contactid"];
                                    _Description = dr["description"].ToString();
                                    _Format = dr["format"].ToString();
                                    long temp;
                                    // obsolete and deleted are stored as integers, and any
                                    // non-zero value reads as true.
                                    temp = ((long)dr["obsolete"]);
                                    if (temp == 0) { _Obsolete = false; } else { _Obsolete = true; }
                                    temp = ((long)dr["deleted"]);
                                    if (temp == 0) { Deleted = false; } else { Deleted = true; }
                                    found = true;
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
            }
            if (!found)
            {
                ClearObject();
            }
            return found;
        }
        private void ClearObject()
        {
            _SoilTestReportFormatID = Guid.Empty;
            _ContactID = Guid.Empty;
            _Description = "";
            _Format = "";
            _Obsolete = false;
            Deleted = false;

        }
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Creates a key when there is none, then checks under the lock whether that key is stored.
        /// It releases the lock and calls UpdateSaved or InsertNew, each of which takes the lock
        /// again. For example, a new format with an empty ID gets a fresh GUID, the lookup returns
        /// no rows, and InsertNew runs.
        /// </summary>
        void SaveObject(bool AddRevision)
        {
            if (_SoilTestReportFormatID == Guid.Empty)
            {
                _SoilTestReportFormatID = Guid.NewGuid();
            }
            bool IDExists = false;
            lock (typeof(DatabaseLocker))
            {
            
            string qry_exist = @"Select soiltestreportformatid From soiltestreportformats WHERE soiltestreportformatid=@soiltestreportformatid";
            using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(qry_exist, dbcon))
                {
                    dbcon.Open();
                            cmd.Parameters.AddWithValue("@soiltestreportformatid", _SoilTestReportFormatID);
                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd,TimingLogger))
                    {
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            IDExists = true;
                            }
                        }
                    }
                    dbcon.Close();
                }
            }
            if (IDExists)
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
        /// When AddRevision is set, NewRevision runs before the lock is taken. The UPDATE then
        /// rewrites every column for the key, writing the booleans as 0 or 1, and ExistsInDatabase
        /// is set afterwards.
        /// </summary>
        void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string qry = @"UPDATE soiltestreportformats SET contactid=@contactid,description=@description,format=@format,obsolete=@obsolete,deleted=@deleted " +
                            @" WHERE soiltestreportformatid=@soiltestreportformatid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                    {
                        cmd.Parameters.AddWithValue("@contactid", _ContactID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@format", _Format);
                        cmd.Parameters.AddWithValue("@soiltestreportformatid", _SoilTestReportFormatID);
                        long temp = 0; if (_Obsolete) { temp = 1; }
                        cmd.Parameters.AddWithValue("@obsolete", temp);
                        temp = 0; if (Deleted) { temp = 1; }
                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true; 
            }
        }

        /// <summary>
        /// Inserts all columns for the current key. A key already present raises a primary-key
        /// constraint error that propagates to the caller.
        /// </summary>
        void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string qry = "INSERT INTO soiltestreportformats " +
                "(soiltestreportformatid,deleted,contactid,description,format,obsolete) " +
                "VALUES " +
                "(@soiltestreportformatid,@deleted,@contactid,@description,@format,@obsolete);";

                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                    {
                        cmd.Parameters.AddWithValue("@soiltestreportformatid", _SoilTestReportFormatID);
                        long temp = 0; if (Deleted) { temp = 1; }
                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.Parameters.AddWithValue("@contactid", _ContactID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@format", _Format);
                        temp = 0; if (_Obsolete) { temp = 1; }
                        cmd.Parameters.AddWithValue("@obsolete", temp);
                        cmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true;
            }
        }
        #endregion
        #region Delete
        /// <summary>
        /// Delete() asks for a deleted revision first, while Delete(false) only marks the row.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: sets deleted = 1 on the stored row. After the command, ClearObject empties
        /// every field, including the ID, so a later Save would generate a new ID and insert a new
        /// row. Deleted is set to true last because ClearObject resets it to false.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string qry = @"Update soiltestreportformats set deleted = 1 WHERE soiltestreportformatid=@soiltestreportformatid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                    {
                        dbcon.Open();
                        cmd.Parameters.AddWithValue("@soiltestreportformatid", _SoilTestReportFormatID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    dbcon.Close();
                }
            }
            Deleted = true;
        }
        #endregion
        #region SoilTestReportFormat_Data
        /// <summary>
        /// Parses Format on every read, so changes to the returned object are kept only when it is
        /// assigned back through the setter. The setter stores value.ToJson() in Format and
        /// requires a non-null value. The version tag picks the path: "0" yields an empty version 2
        /// object, "1" carries its Columns into version 2 with an empty ReportComment, "2" is
        /// parsed directly, and any other tag returns null.
        /// </summary>
        public SoilTestReportFormat_Data soilTestReportFormat_Data
        {
            get
            {
                SoilTestReportFormat_Data rEle = null;
                SoilTestReportFormat_Data_V rObjV = SoilTestReportFormat_Data_V_Manager.FromJSON(Format);
                if (rObjV.FormatVersion == "0")
                {
                    rEle = new SoilTestReportFormat_Data_V2();
                }
                else if (rObjV.FormatVersion == "1")
                {
                    SoilTestReportFormat_Data_V1 rObj1 = SoilTestReportFormat_Data_V1_Manager.FromJSON(Format);
                    rEle = new SoilTestReportFormat_Data_V2() { Columns = rObj1.Columns, ReportComment = "" };
                }
                else if (rObjV.FormatVersion == "2")
                {
                    rEle = SoilTestReportFormat_Data_V2_Manager.FromJSON(Format);
                }
                return rEle;
            }
            set
            {
                Format = value.ToJson();
            }
        }
        /// <summary>
        /// Interface alias for soilTestReportFormat_Data, so reads and writes go through the same
        /// version conversion.
        /// </summary>
        public SoilTestReportFormat_Data ISoilTestReportFormat_Data { get => soilTestReportFormat_Data; set => soilTestReportFormat_Data = value; }
        #endregion

        /// <summary>
        /// Returns Description, which is an empty string for a new or cleared object.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
