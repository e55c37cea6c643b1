/*
 * Maps one row of the map3dreportfields table, which ties a report id to a map id, onto an object.
 * It follows the same pattern as the report row. The id constructor and Reload fill the object
 * through Load. SaveObject generates an id if needed, checks for an existing row, then updates or
 * inserts. Delete sets the deleted flag and resets the object. Each write, when DBInfo has an
 * event source, reports the field, report and map ids. Map3DReportField_EventArgs carries those
 * same three ids.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class Map3DReportField : BaseRow, CropRecordsPCL.Models.IMap3DReportField
    {
        /// <summary>
        /// Gives the base row logic the field's own id. It is empty until a load succeeds or
        /// SaveObject assigns one.
        /// </summary>
        public override Guid RowID()
        {
            return Map3DReportFieldID;
        }
        public Guid Map3DReportFieldID { get; set; } = System.Guid.Empty;
        public Guid Map3DReportID { get; set; } = System.Guid.Empty;
        public Guid Map3DID { get; set; } = System.Guid.Empty;
        /// <summary>
        /// Each get constructs a new Map3D from DBInfo and the current Map3DID. Setting null is
        /// ignored and keeps the existing Map3DID.
        /// </summary>
        public IMap3D IMap3D{
            get { return new Map3D(DBInfo, Map3DID); }
            set { if (value != null) { Map3DID = value.Map3DID; } }
        }

        //Constructors
        public Map3DReportField(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        public Map3DReportField(DBInfo dbinfo, Guid map3dreportfieldID)
        {
            init();
            this.DBInfo = dbinfo;
            // The result of Load is dropped. A missing row shows up afterwards as ExistsInDatabase
            // false and an empty Map3DReportFieldID.
            Load(map3dreportfieldID);
        }

        // Code for members, etc
        private void init()
        {
            this.TableName = "map3dreportfields";
            this.ObjectName = "map3dreportfield";
        }

        /// <summary>
        /// Re-reads the row for the current id. If the row is gone, ClearObject also empties the
        /// id, so a second Reload returns false without running a query.
        /// </summary>
        public bool Reload()
        {
            return Load(this.Map3DReportFieldID);
        }

        //This must be the private one.  Others that call use 
        //a GUID and raise an error if the load fails.
        private bool Load(Guid map3dreportfieldID)
        {
            bool Success = false;
            // An empty id skips the query and ends in ClearObject with a false result.
            if (map3dreportfieldID != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string sql = @"SELECT * FROM map3dreportfields WHERE map3dreportfieldid=@map3dreportfieldid";
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            cmd.Parameters.AddWithValue("@map3dreportfieldid", map3dreportfieldID);
                            using (SQLiteWrapper.SRSQLiteDataAdapter dataadapter = new SQLiteWrapper.SRSQLiteDataAdapter(cmd, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                dataadapter.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Only the first returned row is used. The field id is taken
                                    // from the argument.
                                    var row = dt.Rows[0];
                                    this.Map3DReportFieldID = map3dreportfieldID;
                                    this.Map3DReportID = (Guid)row["map3dreportid"];
                                    this.Map3DID = (Guid)row["map3did"];
                                    // An integer deleted value above 0 maps to Deleted true. For
                                    // example, 1 gives true and 0 gives false.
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
            // Any miss resets every field, so the object never mixes values from two rows.
            if (!Success)
            {
                ClearObject();
            }
            return Success;
        }
    
        /// <summary>
        /// Also clears ExistsInDatabase and Deleted, leaving the object in the same state as one
        /// that was never saved.
        /// </summary>
        private void ClearObject()
        {
            this.Map3DReportFieldID = System.Guid.Empty;
            this.Map3DReportID = System.Guid.Empty;
            this.Map3DID = System.Guid.Empty;
            this.ExistsInDatabase = false;
            this.Deleted = false;
        }
        
        //Save methods
        public void Save()
        {
            // Saves with a new revision. The Revision overload passes false, so no revision is
            // added.
            SaveObject(true);
        }

        //Save methods
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        public void SaveObject(bool AddRevision)
        {
            // A new object gets its id before the existence check, so the check misses and
            // InsertNew runs.
            if (this.Map3DReportFieldID == System.Guid.Empty)
            {
                this.Map3DReportFieldID = System.Guid.NewGuid();
            }

            bool update = false;

            // The existence check holds the lock only for its own query. The write that follows
            // takes the lock again.
            lock (typeof(DatabaseLocker))
            {
                string checksql = "Select map3dreportfieldid From map3dreportfields WHERE map3dreportfieldid = @map3dreportfieldid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(checksql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@map3dreportfieldid", this.Map3DReportFieldID);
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
                // NewRevision runs before the row is written.
                this.NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                // Rewrites both link ids, so changing Map3DReportID or Map3DID and saving moves
                // this field to another report or map.
                string sql = @"UPDATE map3dreportfields SET map3dreportid=@map3dreportid,map3did=@map3did,deleted=@deleted " +
                    " WHERE map3dreportfieldid=@map3dreportfieldid;";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {

                        cmd.Parameters.AddWithValue("@map3dreportid", Map3DReportID);
                        cmd.Parameters.AddWithValue("@map3did", Map3DID);
                        cmd.Parameters.AddWithValue("@map3dreportfieldid", this.Map3DReportFieldID);
                        long deltmp = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deltmp);

                        cmd.Parameters.AddWithValue("@deleted", deltmp);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // ExistsInDatabase and the Update event are set inside the lock, after the row has
                // been written.
                this.ExistsInDatabase = true;
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Map3DReportField_Changed(Map3DReportFieldID, Map3DReportID, Map3DID, CropRecordsClientDB.CREventTypeVerb.Update); }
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
                // Inserts the field id generated or kept by SaveObject, together with both link
                // ids and the deleted flag.
                string sql = @"INSERT INTO map3dreportfields (map3dreportfieldid,map3dreportid,map3did,deleted) VALUES (@map3dreportfieldid,@map3dreportid,@map3did,@deleted);";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {

                        cmd.Parameters.AddWithValue("@map3dreportfieldid", this.Map3DReportFieldID);
                        cmd.Parameters.AddWithValue("@map3dreportid", Map3DReportID);
                        cmd.Parameters.AddWithValue("@map3did", Map3DID);
                        long deltmp = this.Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", deltmp);

                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                this.ExistsInDatabase = true;
                // Raises a Create event with the field, report and map ids that were just written.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Map3DReportField_Changed(Map3DReportFieldID, Map3DReportID, Map3DID, CropRecordsClientDB.CREventTypeVerb.Create); }
            }
        }

        //Delete Methods
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// A soft delete: only the deleted column changes, and the row stays in the table.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                this.NewDeletedRevision();
            }
            // All three ids are captured because ClearObject, called after the UPDATE, empties
            // them, and the Destroy event still needs them.
            Guid oldmap3dreportfieldid = this.Map3DReportFieldID;
            Guid oldmap3dreportid = this.Map3DReportID;
            Guid oldmap3did = this.Map3DID;
            lock (typeof(DatabaseLocker))
            {
                string sql = @"Update map3dreportfields set deleted = 1 WHERE map3dreportfieldid=@map3dreportfieldid";
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                    {
                        cnn.Open();
                        cmd.Parameters.AddWithValue("@map3dreportfieldid", this.Map3DReportFieldID);
                        cmd.ExecuteNonQuery();
                        // ClearObject sets Deleted to false. It is set back to true after the
                        // using blocks.
                        ClearObject();
                    }
                    cnn.Close();
                }
            }
            // After a delete, the object holds empty ids and ExistsInDatabase false, with Deleted
            // true.
            this.Deleted = true;
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Map3DReportField_Changed(oldmap3dreportfieldid, oldmap3dreportid, oldmap3did, CropRecordsClientDB.CREventTypeVerb.Destroy); }
        }
    }

    /// <summary>
    /// Carries a field id, a report id and a map id, each Guid.Empty until set.
    /// </summary>
    public class Map3DReportField_EventArgs : CR_EventArgs
    {
        public System.Guid Map3DReportFieldID = System.Guid.Empty;
        public System.Guid Map3DReportID = System.Guid.Empty;
        public System.Guid Map3DID = System.Guid.Empty;
    }
}
