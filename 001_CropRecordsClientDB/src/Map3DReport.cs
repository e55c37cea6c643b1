/*
 * Maps one row of the map3dreports SQLite table onto an object that can be loaded, saved and
 * soft-deleted. The id constructor fills the object through Load. Save and SaveObject give the
 * object an id if it has none, check whether that id already has a row, and then hand off to
 * UpdateSaved or InsertNew. Delete marks the row deleted and resets the object. Every database
 * step opens its own connection while holding a lock on the DatabaseLocker type. When DBInfo has
 * an event source, each write reports the report id and farm id to it with a Create, Update or
 * Destroy verb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class Map3DReport : BaseRow, CropRecordsPCL.Models.IMap3DReport
    {
        /// <summary>
        /// Gives the base row logic this report's own id. The id is empty until a load succeeds or
        /// SaveObject assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return Map3DReportID;
        }
        //IMap3DReport Properties
        public System.Guid Map3DReportID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Each get builds a new FarmContact from DBInfo and the current FarmContactID, so changes
        /// made to a returned contact are not kept by this report. Setting null is ignored and
        /// leaves FarmContactID unchanged.
        /// </summary>
        public FarmContact FarmContact
        {
            get { return new FarmContact(DBInfo, FarmContactID); }
            set { if (value != null) { FarmContactID = value.FarmContactID; } }
        }

        /// <summary>
        /// The same as FarmContact but typed as the interface. Both properties read and write the
        /// single FarmContactID.
        /// </summary>
        public IFarmContact IFarmContact
        {
            get { return new FarmContact(DBInfo, FarmContactID); }
            set { if (value != null) { FarmContactID = value.FarmContactID; } }
        }

        public string Description { get; set; } = "";
        public System.Guid FarmID { get; set; } = System.Guid.Empty;
        public System.Guid FarmContactID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Starts at the UTC tick count from when the object was built. ClearObject sets it to 0,
        /// so a report whose load failed has 0 ticks rather than the current time.
        /// </summary>
        private long _ReportDateTicks = System.DateTime.UtcNow.Ticks;
        public long ReportDateTicks { get { return _ReportDateTicks; } set { _ReportDateTicks = value; } }

        //Constructors
        public Map3DReport(DBInfo dbinfo)
        {
            // init only sets the table and object names, so it may run before DBInfo is assigned.
            init();
            this.DBInfo = dbinfo;
        }

        public Map3DReport(DBInfo dbinfo, System.Guid map3dreportID)
        {
            init();
            this.DBInfo = dbinfo;
            // The result of Load is dropped. A caller finds out about a missing row by
            // ExistsInDatabase being false, or Map3DReportID being empty, after construction.
            Load(map3dreportID);
        }

        // Code for members, etc
        private void init()
        {
            this.TableName = "map3dreports";
            this.ObjectName = "map3dreport";
        }

        //This must be the private one.  Others that call use 
        //a GUID and raise an error if the load fails.
        private bool Load(Guid map3dreportID)
        {
            bool Success = false;
            // An empty id skips the query and goes straight to ClearObject, so Load returns false.
            if (map3dreportID != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = @"SELECT * FROM map3dreports WHERE map3dreportid=@map3dreportid";
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@map3dreportid", map3dreportID);
                            using (SQLiteWrapper.SRSQLiteDataAdapter dataadapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                dataadapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Only the first row is read. The id is copied from the
                                    // argument, not from the row.
                                    var row = dt.Rows[0];
                                    this.Map3DReportID = map3dreportID;
                                    this.Description = row["description"].ToString();
                                    this.FarmID = (Guid)row["farmid"];
                                    this.FarmContactID = (Guid)row["farmcontactid"];
                                    this._ReportDateTicks = (long)row["reportdateticks"];
                                    // The deleted column holds an integer. A stored 1 gives
                                    // Deleted true and 0 gives false.
                                    Int64 deltmp = (Int64)row["deleted"];
                                    this.Deleted = deltmp > 0;
                                    Success = true;
                                    this.ExistsInDatabase = true;
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }
            // Every miss resets all fields, so a failed load never leaves values from an earlier
            // row in the object.
            if (!Success)
            {
                ClearObject();
            }
            return Success;
        }

        /// <summary>
        /// Also clears ExistsInDatabase and Deleted, so the object looks like a new unsaved report.
        /// A later save would then generate a fresh id.
        /// </summary>
        private void ClearObject()
        {
            this.Map3DReportID = System.Guid.Empty;
            this.Description = "";
            this.FarmID = System.Guid.Empty;
            this.FarmContactID = System.Guid.Empty;
            this._ReportDateTicks = 0;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }

        //Save methods
        public void Save()
        {
            // Saves with a new revision. The overload that takes a Revision passes false, so it
            // writes the row without adding a revision.
            SaveObject(true);
        }

        //Save methods
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        public void SaveObject(bool AddRevision)
        {
            // A new id is assigned before the existence check, so the check finds no row for it
            // and the insert path runs.
            if (this.Map3DReportID == System.Guid.Empty)
            {
                this.Map3DReportID = System.Guid.NewGuid();
            }

            bool update = false;

            // The existence check holds the lock only for this query. UpdateSaved or InsertNew
            // takes the lock again for the write.
            lock (typeof(DatabaseLocker))
            {
                string checksql = "Select map3dreportid From map3dreports WHERE map3dreportid = @map3dreportid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(checksql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@map3dreportid", this.Map3DReportID);
                        using (SQLiteWrapper.SRSQLiteDataAdapter dataadapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, this.TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            dataadapter.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                update = true;
                            }
                        }
                        cnn.Close();
                    }
                }
            }
            if (update)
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
            if (AddRevision)
            {
                // NewRevision is called before the row is written.
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Writes every column except the id. SaveObject has already confirmed that a row
                // with this id exists.
                string sql = @"UPDATE map3dreports SET description=@description,farmid=@farmid,farmcontactid=@farmcontactid,reportdateticks=@reportdateticks,deleted=@deleted " +
                    " WHERE map3dreportid=@map3dreportid;";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {

                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@reportdateticks", this._ReportDateTicks);
                        cmd.Parameters.AddWithValue("@map3dreportid", this.Map3DReportID);
                        // The flag is stored as an integer: true becomes 1 and false becomes 0,
                        // matching what Load reads back.
                        long deltmp = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deltmp);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // The event is raised inside the lock, after the row has been written.
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Map3DReport_Changed(Map3DReportID, FarmID, CropRecordsClientDB.CREventTypeVerb.Update);
                }
            }
        }

        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                // Inserts all six columns, using the id that SaveObject generated or kept.
                string sql = @"INSERT INTO map3dreports (map3dreportid,description,farmid,farmcontactid,reportdateticks,deleted) VALUES (@map3dreportid,@description,@farmid,@farmcontactid,@reportdateticks,@deleted);";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {

                        cmd.Parameters.AddWithValue("@description", this.Description);
                        cmd.Parameters.AddWithValue("@farmid", FarmID);
                        cmd.Parameters.AddWithValue("@farmcontactid", FarmContactID);
                        cmd.Parameters.AddWithValue("@reportdateticks", this._ReportDateTicks);
                        cmd.Parameters.AddWithValue("@map3dreportid", this.Map3DReportID);
                        long deltmp = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deltmp);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.Map3DReport_Changed(Map3DReportID, FarmID, CropRecordsClientDB.CREventTypeVerb.Create);
                }
            }
        }

        //Delete Methods
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// A soft delete: the row stays in the table with deleted set to 1, and no other column
        /// changes.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }
            // Both ids are captured here because ClearObject, called after the UPDATE, empties
            // them, and the Destroy event still needs the original values.
            Guid oldmap3dreportid = this.Map3DReportID;
            Guid oldfarmid = this.FarmID;
            lock (typeof(DatabaseLocker))
            {
                string sql = @"Update map3dreports set deleted = 1 WHERE map3dreportid=@map3dreportid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@map3dreportid", this.Map3DReportID);
                        cmd.ExecuteNonQuery();
                        // ClearObject resets Deleted to false and the ids to empty. Deleted is set
                        // back to true after the using blocks.
                        ClearObject();
                    }
                    cnn.Close();
                }
            }
            // After a delete, the object holds empty ids, ExistsInDatabase false and Deleted true.
            this.Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.Map3DReport_Changed(oldmap3dreportid, oldfarmid, CropRecordsClientDB.CREventTypeVerb.Destroy);
            }
        }

        public List<IMap3DReportField> IGetMap3DReportFields()
        { 
            // Delegates to Map3DReport_Manager and casts each result to the interface type. The
            // cast throws if an element does not implement it.
            return Map3DReport_Manager.GetMap3DReportFields(this).Cast<IMap3DReportField>().ToList();
        }

        public List<IMap3D> IMap3DReportObservations()
        { 
            // Fetches this report's observations through Map3DReport_Manager and returns them as
            // IMap3D items.
            return Map3DReport_Manager.Map3DReportObservations(this).Cast<IMap3D>().ToList();
        }
    }
}
