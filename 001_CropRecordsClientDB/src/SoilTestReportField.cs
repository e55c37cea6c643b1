/*
 * Maps one row of the soiltestreportfields SQLite table, which links a soil test report ID to a
 * field ID, onto an object that can load, save and soft-delete itself. Loading fills the
 * properties from the row, or resets them all to empty when no row is found. Saving first checks
 * whether the ID is already in the table and then either updates or inserts. Each database step
 * opens and closes its own connection from DBInfo.ConnectionString, so DBInfo must be set before
 * any of them runs. When the caller asks for it, a revision is requested from the base class
 * before a write, and Deleted is stored in the table as 0 or 1.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Newtonsoft.Json;
using System.Diagnostics;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Rows are soft-deleted. Delete only sets the deleted column, and Load still returns rows
    /// whose deleted flag is set, exposing the flag through Deleted.
    /// </summary>
    public class SoilTestReportField : ReportFieldBaseRow, ISoilTestReportField
    {
        public Guid SoilTestReportFieldID { get; set; } = Guid.Empty;
        public Guid SoilTestReportID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;

        /// <summary>
        /// Reports SoilTestReportFieldID to the base class as this row's key. It stays Guid.Empty
        /// until Load finds a row or SaveObject generates one.
        /// </summary>
        public override Guid RowID()
        {
            return SoilTestReportFieldID;
        }
        /// <summary>
        /// Both Field and IField build a new Field from DBInfo and FieldID on every read, so
        /// changes made to a returned instance are not kept here. The setters copy only FieldID,
        /// and a null value throws NullReferenceException.
        /// </summary>
        public Field Field { get { return new Field(DBInfo, FieldID); } set { FieldID = value.FieldID; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IField IField { get { return new Field(DBInfo, FieldID); } set { FieldID = value.FieldID; } }

        /// <summary>
        /// Creates an empty, unsaved row whose IDs are all Guid.Empty until a save generates the
        /// key.
        /// </summary>
        public SoilTestReportField(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// DBInfo is assigned before Load because Load opens its connection from
        /// DBInfo.ConnectionString. If no row matches, the object is left cleared and does not keep
        /// the requested ID.
        /// </summary>
        public SoilTestReportField(DBInfo dbinfo, Guid SoilTestReportFieldID)
        {
            init();
            DBInfo = dbinfo;
            Load(SoilTestReportFieldID);
        }
        void init()
        {
            TableName = "soiltestreportfields";
            ObjectName = "soiltestreportfield";
        }

        private NLog.Logger logger = LogManager.GetCurrentClassLogger();
        #region Load/Save

        /// <summary>
        /// Returns true only when a row with the given ID is found. The ID is stored first so that
        /// a found row keeps it. Guid.Empty skips the query, and a miss or an exception calls
        /// Clear, leaving every field empty and ExistsInDatabase false. Exceptions are logged and
        /// not rethrown.
        /// </summary>
        public bool Load(Guid SoilTestReportFieldIDToLoad)
        {
            SoilTestReportFieldID = SoilTestReportFieldIDToLoad;
            bool found = false;
            try
            {
                if (SoilTestReportFieldIDToLoad != Guid.Empty)
                {
                    string qry = @"SELECT * FROM soiltestreportfields WHERE soiltestreportfieldid=@soiltestreportfieldid";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                        {
                            cmd.Parameters.AddWithValue("@soiltestreportfieldid", SoilTestReportFieldIDToLoad);
                            using (DataTable dt = new DataTable())
                            {
                                using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                                {
                                    da.Fill(dt);
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        DataRow dr = dt.Rows[0];
                                        SoilTestReportID = (Guid)dr["soiltestreportid"];
                                        FieldID = (Guid)dr["fieldid"];
                                        // deleted is read as a 64-bit integer, and any non-zero
                                        // value counts as deleted, so 1 or 2 both give Deleted =
                                        // true. A value of another type fails the cast and takes
                                        // the catch path.
                                        long temp = ((long)dr["deleted"]);
                                        if (temp == 0) { Deleted = false; } else { Deleted = true; }
                                        found = true;
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
                if (!found)
                {
                    Clear();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                Clear();
                found = false;
            }
            return found;
        }
        /// <summary>
        /// Resets the object to the state of a new, unsaved row. Load uses it on both its not-found
        /// path and its failure path.
        /// </summary>
        private void Clear()
        {
            SoilTestReportFieldID = Guid.Empty;
            SoilTestReportID = Guid.Empty;
            FieldID = Guid.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }
        /// <summary>
        /// Writes without requesting a new revision, unlike Save(), which requests one before the
        /// write.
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
        /// Generates a key if none exists, then looks the key up to choose between UpdateSaved and
        /// InsertNew. For example, a fresh object gets a new GUID, the lookup finds no rows, and
        /// InsertNew runs. Errors from the lookup are logged and rethrown, while UpdateSaved and
        /// InsertNew catch their own errors and return false.
        /// </summary>
        bool SaveObject(bool AddRevision)
        {
            bool Saved = false;
            try
            {
                if (SoilTestReportFieldID == Guid.Empty)
                {
                    SoilTestReportFieldID = Guid.NewGuid();
                }
                bool IDExists = false;
                string qry_exist = @"Select soiltestreportfieldid From soiltestreportfields WHERE soiltestreportfieldid=@soiltestreportfieldid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry_exist, dbcon))
                    {
                        cmd.Parameters.AddWithValue("@soiltestreportfieldid", SoilTestReportFieldID);
                        using (DataTable dt = new DataTable())
                        {
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    IDExists = true;
                                }
                                if (IDExists)
                                {
                                    Saved = UpdateSaved(AddRevision);
                                }
                                else
                                {
                                    Saved = InsertNew(AddRevision);
                                }
                            }
                        }
                    }
                    dbcon.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.ToString());
                Saved = false;
                throw;
            }
            return Saved;
        }

        /// <summary>
        /// Rewrites the report ID, field ID and deleted flag for the existing key and marks the
        /// object as stored. NewRevision is called before the UPDATE when AddRevision is set. If
        /// the command throws, the error is logged and false is returned.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            bool Updated = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string qry = @"UPDATE soiltestreportfields SET soiltestreportid=@soiltestreportid,fieldid=@fieldid,deleted=@deleted " +
                            @" WHERE soiltestreportfieldid=@soiltestreportfieldid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                    {
                        cmd.Parameters.AddWithValue("@soiltestreportid", SoilTestReportID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        // Deleted is written as 0 or 1, matching what Load reads back.
                        long temp = 0; if (Deleted) { temp = 1; }
                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.Parameters.AddWithValue("@soiltestreportfieldid", SoilTestReportFieldID);
                        cmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true;
                Updated = true;
            }
            catch (Exception ex)
            {
                logger.Error("SoilTestReportField UpdateSaved Failed: " + ex.ToString());
                Updated = false;
            }
            return Updated;
        }

        /// <summary>
        /// Binds the same values as UpdateSaved but inserts a new row. A key already in the table
        /// raises a primary-key constraint error, which is caught, logged and returned as false.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            bool Inserted = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                string qry = "INSERT INTO soiltestreportfields "+
                "(soiltestreportfieldid,deleted,fieldid,soiltestreportid) "+
				"VALUES "+
				"(@soiltestreportfieldid,@deleted,@fieldid,@soiltestreportid);";

                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                    {
                        cmd.Parameters.AddWithValue("@soiltestreportid", SoilTestReportID);
                        cmd.Parameters.AddWithValue("@fieldid", FieldID);
                        long temp = 0; if (Deleted) { temp = 1; }
                        cmd.Parameters.AddWithValue("@deleted", temp);
                        cmd.Parameters.AddWithValue("@soiltestreportfieldid", SoilTestReportFieldID);
                        cmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                ExistsInDatabase = true;
                Inserted = true;
            }
            catch (Exception ex)
            {
                logger.Error("SoilTestReportField InsertNew Failed:" + ex.ToString());
                Inserted = false;
            }
            return Inserted;
        }
        #endregion
        #region Delete
        /// <summary>
        /// Delete() asks for a deleted revision first, while Delete(false) only marks the row.
        /// </summary>
        public override bool Delete()
        {
            return Delete(true);
        }
        /// <summary>
        /// Soft delete: sets deleted=1 on the stored row instead of removing it, and sets Deleted
        /// only after the command succeeds. NewDeletedRevision is called before the update when
        /// AddRevision is true. Failures are logged and return false. An ID with no matching row
        /// updates nothing and still returns true.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Removed = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                string qry = @"Update soiltestreportfields set deleted=1 WHERE soiltestreportfieldid=@soiltestreportfieldid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(qry, dbcon))
                    {
                        cmd.Parameters.AddWithValue("@soiltestreportfieldid", SoilTestReportFieldID);
                        cmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                Deleted = true;
                Removed = true;
            }
            catch (Exception ex)
            {
                logger.Error("SoilTestReportField Delete Failed: " + ex.ToString());
                Removed = false;
            }
            return Removed;
        }
        #endregion
    }
}
