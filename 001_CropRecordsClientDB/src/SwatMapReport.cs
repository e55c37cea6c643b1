/*
 * Represents one row of the swatmapreports SQLite table and handles its reading, writing, soft
 * deletion and change notification. Constructing with an ID loads the row. Save or SaveObject then
 * checks whether the row exists and chooses update or insert, optionally making a new revision
 * first. Every database step opens its own connection inside a lock on the DatabaseLocker type.
 * After each write, the DBInfo event source, when present, is told of the change along with the
 * report and farm IDs. Delete marks the row deleted rather than removing it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL;
using System.Collections.Generic;
using CropRecordsPCL.Models;
using System.Linq;

namespace CropRecordsClientDB
{
    public class SwatMapReport : BaseRow, ISwatMapReport
    {

        #region Properties
        public override Guid RowID()
        {
            return SwatMapReportID;
        }
        /// <summary>
        /// Each get builds a new FarmContact from the current FarmContactID. Assigning null is
        /// ignored and leaves the ID as it was.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(DBInfo,FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }
        /// <summary>
        /// Same behaviour as FarmContact, exposed through the interface type.
        /// </summary>
        public IFarmContact IFarmContact
        {
            get
            {
                return new FarmContact(DBInfo, FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    FarmContactID = value.FarmContactID;
                }
            }
        }
        public Guid SwatMapReportID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;

        public Guid FarmContactID { get; set; } = Guid.Empty;

        private long _ReportDateTicks;
        public long ReportDateTicks { get { return _ReportDateTicks; } set { _ReportDateTicks = value; } }


        #endregion
        #region Constructors & Inits & Loaders

        public SwatMapReport(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Load fills the fields from the row. If the ID is empty or no row matches, every field is
        /// reset by ClearObject, so callers get an object with an empty ID rather than an
        /// exception.
        /// </summary>
        public SwatMapReport(DBInfo dbinfo, Guid swatmapreportID)
        {
            init();
            DBInfo = dbinfo;
            Load(swatmapreportID);
        }

        /// <summary>
        /// Both constructors call this before assigning DBInfo, so the table and object names are
        /// in place before any load.
        /// </summary>
        private void init()
        {
            TableName = "swatmapreports";
            ObjectName = "swatmapreport";
        }

        /// <summary>
        /// Returns true only when a row was found. The casts assume farmid and farmcontactid come
        /// back as Guid values, and reportdateticks and deleted as 64-bit integers. A deleted value
        /// of 0 loads as false and any other value as true, so a stored 1 gives Deleted = true.
        /// </summary>
        private bool Load(Guid swatmapreportID)
        {
            bool retval = false;
            if (swatmapreportID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sqlcmd = "SELECT * FROM swatmapreports WHERE swatmapreportid=@swatmapreportid";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                        {
                            dbcmd.Parameters.AddWithValue("@swatmapreportid", swatmapreportID);
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(dbcmd, TimingLogger))
                            {
                                DataTable dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    var row = dataTable.Rows[0];
                                    SwatMapReportID = swatmapreportID;
                                    Description = row["description"].ToString();
                                    FarmID = (Guid)row["farmid"];
                                    FarmContactID = (Guid)row["farmcontactid"];
                                    _ReportDateTicks = (long)row["reportdateticks"];
                                    long l = (long)row["deleted"];
                                    Deleted = (l != 0);
                                    retval = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        dbcon.Close();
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
        /// Resets the object to the defaults of a new one. It is used when a load finds nothing and
        /// during Delete.
        /// </summary>
        private void ClearObject()
        {
            SwatMapReportID = Guid.Empty;
            Description = "";
            FarmID = Guid.Empty;
            FarmContactID = Guid.Empty;
            _ReportDateTicks = 0;
            ExistsInDatabase = false;
            Deleted = false;
        }
        #endregion
        #region Saving/New Revision
        /// <summary>
        /// Save makes a new revision before writing. Save(Revision) calls SaveObject(false) and so
        /// skips that step, as the sync factory's immediate path relies on.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Example: a new object with an empty ID gets a fresh Guid here, the existence check finds
        /// no row, and InsertNew runs. Saving the same object again finds the row and runs
        /// UpdateSaved. The check reads only the ID column.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (SwatMapReportID == Guid.Empty)
            {
                SwatMapReportID = Guid.NewGuid();
            }
            bool recExists = false;
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = "Select swatmapreportid From swatmapreports WHERE swatmapreportid = @swatmapreportid";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcon.Open();
                        dbcmd.Parameters.AddWithValue("@swatmapreportid", SwatMapReportID);
                        using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter dataAdapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(dbcmd, TimingLogger))
                        {
                            DataTable dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);
                            if ((dataTable != null) && (dataTable.Rows.Count > 0))
                            {
                                recExists = true;
                            }
                        }
                        dbcon.Close();
                    }
                }
            }
            if (recExists == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        private void UpdateSaved(bool AddRevision)
        {
            // When requested, the revision step runs before the UPDATE, in the same order as in
            // InsertNew.
            if (AddRevision)
            {
                // a swatmapreport has changed data, make new revision
                NewRevision();

            }
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = @"UPDATE swatmapreports SET description=@description,farmid=@farmid,farmcontactid=@farmcontactid,reportdateticks=@reportdateticks,deleted=@deleted "
                          + @" WHERE swatmapreportid=@swatmapreportid;";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {

                        dbcmd.Parameters.AddWithValue("@description", Description);
                        dbcmd.Parameters.AddWithValue("@farmid", FarmID);
                        dbcmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        dbcmd.Parameters.AddWithValue("@reportdateticks", _ReportDateTicks);
                        dbcmd.Parameters.AddWithValue("@swatmapreportid", SwatMapReportID);
                        // Deleted is stored as 1 or 0, matching how Load turns a nonzero value
                        // back into true.
                        long l = (Deleted == true) ? 1 : 0;
                        dbcmd.Parameters.AddWithValue("@deleted", l);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                // Listeners get the report ID, its farm ID and the Update verb. With no event
                // source, the write still happens and nobody is notified.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SwatMapReport_Changed(SwatMapReportID, FarmID, CREventTypeVerb.Update);
                }
                ExistsInDatabase = true;
            }
        }
        /// <summary>
        /// Writes the same columns as UpdateSaved but as an INSERT. The event carries the Create
        /// verb.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                // a swatmapreport was inserted, make new revision
                NewRevision();

            }
            lock (typeof(DatabaseLocker))
            {
                string sqlcmd = @"INSERT INTO swatmapreports (swatmapreportid,description,farmid,farmcontactid,reportdateticks,deleted)"
                              + @" VALUES (@swatmapreportid,@description,@farmid,@farmcontactid,@reportdateticks,@deleted);";
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    dbcon.Open();
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {

                        dbcmd.Parameters.AddWithValue("@description", Description);
                        dbcmd.Parameters.AddWithValue("@farmid", FarmID);
                        dbcmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        dbcmd.Parameters.AddWithValue("@reportdateticks", _ReportDateTicks);
                        dbcmd.Parameters.AddWithValue("@swatmapreportid", SwatMapReportID);
                        long l = (Deleted == true) ? 1 : 0;
                        dbcmd.Parameters.AddWithValue("@deleted", l);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.SwatMapReport_Changed(SwatMapReportID, FarmID,CREventTypeVerb.Create);
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Fields come from SwatMapReport_Manager for this report, with includeObsolete passed
        /// through. They are returned as a new list of the interface type.
        /// </summary>
        public List<ISwatMapReportField> IGetSwatMapReportFields(bool includeObsolete)
        {
            return SwatMapReport_Manager.GetSwatMapReportFields(this,includeObsolete).Cast<ISwatMapReportField> ().ToList ();
        }
        #endregion

        #region Deleting

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Delete(false) skips the deleted revision, while Delete() makes one. The ID and farm ID
        /// are copied into locals first because ClearObject below wipes them, and the Destroy event
        /// must report the row's previous values.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                //delete will create a new revision
                NewDeletedRevision();
            }
            //save objects for event later since they'll be cleared
            Guid eSwatMapReportID = this.SwatMapReportID;
            Guid FarmID = this.FarmID;
            lock (typeof(DatabaseLocker))
            {
                //Soft Delete only
                string sqlcmd = @"Update swatmapreports set deleted = 1 WHERE swatmapreportid=@swatmapreportid";
                // Only the deleted flag changes and the row stays in the table, so a later Load
                // still reads it and reports Deleted = true.
                using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand dbcmd = new SQLiteCommand(sqlcmd, dbcon))
                    {
                        dbcon.Open();
                        dbcmd.Parameters.AddWithValue("@swatmapreportid", SwatMapReportID);
                        dbcmd.ExecuteNonQuery();
                    }
                    dbcon.Close();
                }
            }
            // From here on the object holds empty IDs, and the event below uses the captured
            // copies.
            ClearObject();

            //let SR know that the swatmapreport is destroyed
            if (DBInfo.CREventSource != null)
            {
                //send destroy event with prev values please
                DBInfo.CREventSource.SwatMapReport_Changed(eSwatMapReportID,FarmID, CREventTypeVerb.Destroy);
            }
            // Set last because ClearObject reset it to false. The object ends with empty IDs but
            // Deleted = true.
            Deleted = true;
        }
        #endregion
    }
}
