/*
 * Maps one row of the baymapreports SQLite table onto an object that can be loaded by ID, saved
 * and soft-deleted. The constructor that takes an ID calls Load, which either fills the properties
 * or resets them through ClearObject when no row matches. SaveObject first checks whether the ID
 * is already stored and then picks UpdateSaved or InsertNew, optionally recording a revision
 * first. After each write it raises a change event on DBInfo.CREventSource. Load, SaveObject,
 * UpdateSaved, InsertNew and Delete each open their own connection and hold a lock on
 * typeof(DatabaseLocker), so they never overlap with each other or with other code locking that
 * type.
 */
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace CropRecordsClientDB
{
    public partial class BayMapReport : BaseRow, IBayMapReport
    {
        /// <summary>
        /// Identity used by BaseRow is the report's own ID. It is Guid.Empty until a row is loaded
        /// or SaveObject assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return this.BayMapReportID;
        }
        /// <summary>
        /// Builds a new FarmContact from FarmContactID on every read, so each read returns a
        /// separate object. Assigning null is ignored and keeps the current ID.
        /// </summary>
        public FarmContact FarmContact
        {
            get
            {
                return new FarmContact(this.DBInfo, this.FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    this.FarmContactID = value.FarmContactID;
                }
            }
        }
        /// <summary>
        /// Same as FarmContact but typed to the interface; only the FarmContactID of an assigned
        /// value is kept.
        /// </summary>
        public IFarmContact IFarmContact
        {
            get
            {
                return new FarmContact(this.DBInfo, this.FarmContactID);
            }
            set
            {
                if (value != null)
                {
                    this.FarmContactID = value.FarmContactID;
                }
            }
        }
        public Guid BayMapReportID { get; set; } = Guid.Empty;
        public string Description { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FarmContactID { get; set; } = Guid.Empty;
        /// <summary>
        /// Date as DateTime ticks (100 ns units), defaulting to the current UTC time when the
        /// object is created.
        /// </summary>
        public long ReportDateTicks { get; set; } = DateTime.UtcNow.Ticks;


        /// <summary>
        /// Creates an unsaved report with an empty ID, so the first save assigns a new Guid and
        /// inserts.
        /// </summary>
        public BayMapReport(DBInfo dbinfo)
        {
            this.init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row with this ID. If none exists the object ends up cleared, with
        /// BayMapReportID set back to Guid.Empty rather than the requested value.
        /// </summary>
        public BayMapReport(DBInfo dbinfo, Guid baymapreportID)
        {
            this.init();
            this.DBInfo = dbinfo;
            this.Load(baymapreportID);
        }

        /// <summary>
        /// Sets the table and object names kept on BaseRow.
        /// </summary>
        private void init()
        {
            this.TableName = "baymapreports";
            this.ObjectName = "baymapreport";
        }
        /// <summary>
        /// Returns true only when a row with this ID was found. Soft-deleted rows are still loaded,
        /// with Deleted set, and Guid.Empty skips the query entirely.
        /// </summary>
        private bool Load(Guid baymapreportID)
        {
            bool returnBool = false;
            if (baymapreportID != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {

                    string query = "SELECT * ";
                    query += "FROM baymapreports ";
                    query += "WHERE baymapreportid=@baymapreportid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {
                            cmd.Parameters.AddWithValue("@baymapreportid", baymapreportID);

                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                dataAdapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    this.BayMapReportID = baymapreportID;

                                    this.Description = dr["description"].ToString();
                                    this.FarmID = (Guid)dr["farmid"];
                                    this.FarmContactID = (Guid)dr["farmcontactid"];
                                    this.ReportDateTicks = (long)dr["reportdateticks"];
                                    long deleted = (long)dr["deleted"];
                                    // The deleted column is stored as an integer: 0 maps to false
                                    // and any other value maps to true.
                                    this.Deleted = (deleted == 0) ? false : true;
                                    this.ExistsInDatabase = true;
                                    returnBool = true;
                                }

                            }
                        }
                        conn.Close();
                    }
                }
            }
            // A failed lookup leaves no partial state, because every field is reset, including the
            // ID.
            if (returnBool == false)
            {
                this.ClearObject();
            }
            return returnBool;
        }
        /// <summary>
        /// Returns the fields to their initial values, with ReportDateTicks taking the current UTC
        /// time again, and marks the object as not in the database.
        /// </summary>
        private void ClearObject()
        {
            this.BayMapReportID =  Guid.Empty;
            this.Description = "";
            this.FarmID = Guid.Empty;
            this.FarmContactID = Guid.Empty;
            this.ReportDateTicks = DateTime.UtcNow.Ticks;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }

        /// <summary>
        /// Saves and records a new revision through NewRevision.
        /// </summary>
        public void Save()
        {
            this.SaveObject(true);
        }

        /// <summary>
        /// Saves with AddRevision false, so NewRevision is not called. Obj_BayMapReports_V1_Factory
        /// calls this after building its own database revision.
        /// </summary>
        public void Save(Revision rev)
        {
            this.SaveObject(false);
        }

        /// <summary>
        /// Decides between UPDATE and INSERT by looking up the ID first. An object with no ID gets
        /// a fresh Guid before the lookup, so it goes down the insert path.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            //If no baymapreportid create one
            if (this.BayMapReportID == Guid.Empty)
            {
                this.BayMapReportID =  Guid.NewGuid();
            }

            bool recordExists = false;

            lock (typeof(DatabaseLocker))
            {
                string query = "Select baymapreportid From baymapreports ";
                query += "WHERE baymapreportid = @baymapreportid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@baymapreportid", this.BayMapReportID);
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            dataAdapter.Fill(dt);
                            // Any returned row means the ID is already stored, even when that row
                            // is soft-deleted.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                recordExists = true;
                            }

                        }
                    }
                    conn.Close();
                }
            }

            if (recordExists)
            {
                this.UpdateSaved(AddRevision);
            }
            else
            {
                this.InsertNew(AddRevision);
            }

        }

        /// <summary>
        /// NewRevision runs before the write and outside the database lock.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision) {NewRevision();}

            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE baymapreports ";
                query += "SET description=@description,farmid=@farmid,farmcontactid=@farmcontactid,reportdateticks=@reportdateticks,deleted=@deleted ";
                query += " WHERE baymapreportid=@baymapreportid;";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        cmd.Parameters.AddWithValue("@reportdateticks", this.ReportDateTicks);

                        cmd.Parameters.AddWithValue("@baymapreportid", this.BayMapReportID);
                        // Deleted is written as 1 or 0 to match the integer column that Load reads
                        // back.
                        long deleted = (this.Deleted == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                // Listeners are told of the update only when DBInfo has an event source; the event
                // carries the report ID and FarmID.
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.BayMapReport_Changed(this.BayMapReportID, this.FarmID, CREventTypeVerb.Update);
                }
                this.ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Mirrors UpdateSaved but inserts all six columns and raises the change event with the
        /// Create verb.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                string query = "INSERT INTO baymapreports (baymapreportid,description,farmid,farmcontactid,reportdateticks,deleted) ";
                query += "VALUES (@baymapreportid,@description,@farmid,@farmcontactid,@reportdateticks,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@farmid", this.FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", this.FarmContactID);
                        cmd.Parameters.AddWithValue("@reportdateticks", this.ReportDateTicks);

                        cmd.Parameters.AddWithValue("@baymapreportid", this.BayMapReportID);
                        long deleted = (this.Deleted == false) ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", deleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                if (this.DBInfo.CREventSource != null)
                {
                    this.DBInfo.CREventSource.BayMapReport_Changed(this.BayMapReportID, this.FarmID, CREventTypeVerb.Create);
                }
                this.ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            this.Delete(true);
        }

        /// <summary>
        /// Marks the row deleted rather than removing it, then clears this object.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }

            // The IDs are copied first because ClearObject below empties the properties, and the
            // Destroy event still needs them.
            Guid BayMapReportID = this.BayMapReportID;
            Guid FarmID = this.FarmID;

            lock (typeof(DatabaseLocker))
            {
                string query = "Update baymapreports set deleted = 1";
                query += " WHERE baymapreportid=@baymapreportid";

                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@baymapreportid", this.BayMapReportID);
                        cmd.ExecuteNonQuery();

                        // From here on the object holds default values and ExistsInDatabase is
                        // false.
                        this.ClearObject();
                    }
                    conn.Close();
                }
            }
            if (this.DBInfo.CREventSource != null)
            {
                this.DBInfo.CREventSource.BayMapReport_Changed(BayMapReportID,FarmID, CREventTypeVerb.Destroy);
            }
            // Set after clearing, so the object ends with Deleted true but every other field at
            // its default.
            this.Deleted = true;
        }
        /// <summary>
        /// Child field rows of this report, loaded through BayMapReport_Manager and returned as
        /// their interface type.
        /// </summary>
        public List<IBayMapReportField> IBayMapReportFields (bool includeObsolete)
        {
            return BayMapReport_Manager.BayMapReportFields(this, includeObsolete).Cast<IBayMapReportField>().ToList<IBayMapReportField>();
        }
    }
}
