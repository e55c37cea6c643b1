/*
 * Maps one row of the diseaseobservationdetails table onto these properties and moves it to and
 * from SQLite. Load reads a row by ID into the properties. Save and Save(Revision) first check
 * whether the ID exists, then run an UPDATE or an INSERT. Delete only flags the row as deleted and
 * does not remove it. Every query opens its own connection inside a lock on
 * typeof(DatabaseLocker), and each write or delete raises a change event through
 * DBInfo.CREventSource when one is set.
 */
using System;
using System.Data;
using System.Data.SQLite;


using System.Xml.Serialization;
using System.IO;

using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsClientDB.EventArguments;
using System.Data.Common;
using CropRecordsPCL.Models;
using CropRecordsPCL;


namespace CropRecordsClientDB
{
    public class DiseaseObservationDetail : BaseRow, IDiseaseObservationDetail
    {
        /// <summary>
        /// The row ID reported to BaseRow is DiseaseObservationDetailID, so an unsaved object
        /// reports Guid.Empty until SaveObject assigns an ID.
        /// </summary>
        public override Guid RowID()
        {
            return DiseaseObservationDetailID;
        }

        /// <summary>
        /// Guid.Empty marks an object that has never been saved; SaveObject replaces it with a new
        /// Guid on the first save.
        /// </summary>
        public Guid DiseaseObservationDetailID { get; set; } = Guid.Empty;
        public Guid WeedObservationID { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to the construction time in UTC. It is stored as Ticks, so the full precision
        /// survives, and Load rebuilds it tagged as UTC.
        /// </summary>
        public DateTime DateCreated { get; set; } = DateTime.UtcNow;
        public string Severity { get; set; } = "";
        public string Distribution { get; set; } = "";
        public string DiseaseName { get; set; } = "";
        /// <summary>
        /// Builds an object without touching the database; the properties keep their defaults until
        /// they are set.
        /// </summary>
        public DiseaseObservationDetail(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Reads the row at once. If no row is found, the object holds defaults with the requested
        /// ID, so a later Save inserts it under that ID.
        /// </summary>
        public DiseaseObservationDetail(DBInfo dbinfo, Guid DiseaseObservationDetailID)
        {
            init();
            DBInfo = dbinfo;
            Load(DiseaseObservationDetailID);
        }

        /// <summary>
        /// Table and object names used by BaseRow; both constructors call this before anything
        /// else.
        /// </summary>
        private void init()
        {
            TableName = "diseaseobservationdetails";
            ObjectName = "diseaseobservationdetail";
        }


        /// <summary>
        /// Returns true only when a row with this ID exists. Guid.Empty skips the query and counts
        /// as not found. Rows flagged deleted still load, with Deleted set to true.
        /// </summary>
        public bool Load(Guid DiseaseObservationDetailIDToLoad)
        {
            DiseaseObservationDetailID = DiseaseObservationDetailIDToLoad;
            bool Found = false;
            if (DiseaseObservationDetailIDToLoad != Guid.Empty)
            {
                // The shared lock serializes this read with every other database call that locks
                // the same type.
                lock (typeof(DatabaseLocker))
                {
                    string Query = "SELECT * FROM diseaseobservationdetails WHERE diseaseobservationdetailid=@diseaseobservationdetailid";
                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
                        {

                            cmd.Parameters.AddWithValue("@diseaseobservationdetailid", DiseaseObservationDetailIDToLoad);
                            using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dataTable = new DataTable();
                                dataAdapter.Fill(dataTable);
                                // The ID is the primary key, so at most one row can match, and
                                // only the first is read.
                                if (dataTable != null && dataTable.Rows.Count > 0)
                                {
                                    var dataRow = dataTable.Rows[0];

                                    WeedObservationID = (Guid)dataRow["weedobservationid"];
                                    DateCreated = new DateTime((long)dataRow["datecreated"], DateTimeKind.Utc);
                                    Severity = dataRow["severity"].ToString();
                                    Distribution = dataRow["distribution"].ToString();
                                    DiseaseName = dataRow["diseasename"].ToString();
                                    // SQLite returns INTEGER columns as long. Any nonzero value
                                    // counts as deleted, so 0 gives false and 1 gives true.
                                    Int64 DBDeleted = (Int64)dataRow["deleted"];
                                    Deleted = DBDeleted == 0 ? false : true;
                                    Found = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // Clear also resets the ID to Guid.Empty, so the requested ID is put back afterwards.
            // ExistsInDatabase is left as it was.
            if (!Found)
            {
                Clear();
                DiseaseObservationDetailID = DiseaseObservationDetailIDToLoad;
            }
            return Found;
        }

        public bool Reload()
        {
            return Load(DiseaseObservationDetailID);
        }

        /// <summary>
        /// Resets every field to the defaults a new object has, and DateCreated gets the current
        /// time again. ExistsInDatabase is not touched.
        /// </summary>
        private void Clear()
        {
            DiseaseObservationDetailID = Guid.Empty;
            WeedObservationID = Guid.Empty;
            DateCreated = DateTime.UtcNow;
            Severity = "";
            Distribution = "";
            DiseaseName = "";
            Deleted = false;

        }

        /// <summary>
        /// Writes without calling NewRevision; the sync factories use this overload with the
        /// revision they built.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and records a new revision through NewRevision first.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// A SELECT on the ID chooses between UpdateSaved and InsertNew. The two differ only in
        /// their SQL and in the event verb they send.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // Because the ID is assigned here, an unsaved object is always inserted under a fresh
            // Guid.
            if (DiseaseObservationDetailID == Guid.Empty)
                DiseaseObservationDetailID = Guid.NewGuid();
            Boolean Found = false;
            lock (typeof(DatabaseLocker))
            {
                string Query = "Select diseaseobservationdetailid From diseaseobservationdetails WHERE diseaseobservationdetailid=@diseaseobservationdetailid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@diseaseobservationdetailid", DiseaseObservationDetailID);
                        using (SRSQLiteDataAdapter dataAdapter = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dataTable = new DataTable();
                            dataAdapter.Fill(dataTable);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                Found = true;
                            }
                        }
                        conn.Close();
                    }
                }
            }
            if (Found)
            {
                UpdateSaved(AddRevision);
            }
            else  // Insert New
            {
                InsertNew(AddRevision);        
            }
        }

        /// <summary>
        /// Overwrites every column of the matching row, including deleted, so saving an object
        /// whose Deleted is true also marks the row deleted.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();
            lock (typeof(DatabaseLocker))
            {
                string Query = @"UPDATE diseaseobservationdetails SET weedobservationid=@weedobservationid,datecreated=@datecreated,severity=@severity,distribution=@distribution,diseasename=@diseasename,deleted=@deleted  WHERE diseaseobservationdetailid=@diseaseobservationdetailid;";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
                    {
                        cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
                        // Dates go into an INTEGER column as Ticks, which is the form Load reads
                        // back.
                        cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
                        cmd.Parameters.AddWithValue("@severity", Severity);
                        cmd.Parameters.AddWithValue("@distribution", Distribution);
                        cmd.Parameters.AddWithValue("@diseasename", DiseaseName);

                        cmd.Parameters.AddWithValue("@diseaseobservationdetailid", DiseaseObservationDetailID);
                        // The deleted column is an INTEGER: false is written as 0 and true as 1.
                        long DBDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", DBDeleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }

            // Send event even when just loading data
            {
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.DiseaseObservationDetail_Changed(WeedObservationID, DiseaseObservationDetailID, CREventTypeVerb.Update);
            }
        }
        /// <summary>
        /// Uses the same columns and parameters as UpdateSaved; the event verb is Create instead of
        /// Update.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
                NewRevision();
            lock (typeof(DatabaseLocker))
            {
                string Query = "INSERT INTO diseaseobservationdetails (diseaseobservationdetailid,deleted,weedobservationid,datecreated,severity,distribution,diseasename) VALUES (@diseaseobservationdetailid,@deleted,@weedobservationid,@datecreated,@severity,@distribution,@diseasename);";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
                    {
                        cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
                        cmd.Parameters.AddWithValue("@datecreated", DateCreated.Ticks);
                        cmd.Parameters.AddWithValue("@severity", Severity);
                        cmd.Parameters.AddWithValue("@distribution", Distribution);
                        cmd.Parameters.AddWithValue("@diseasename", DiseaseName);

                        cmd.Parameters.AddWithValue("@diseaseobservationdetailid", DiseaseObservationDetailID);
                        long DBDeleted = Deleted == false ? 0 : 1;
                        cmd.Parameters.AddWithValue("@deleted", DBDeleted);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                ExistsInDatabase = true;
            }

            {
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.DiseaseObservationDetail_Changed(WeedObservationID, DiseaseObservationDetailID, CREventTypeVerb.Create);
            }
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: sets deleted = 1 on the row, then clears this object. Afterwards the object
        /// holds defaults, with Guid.Empty as its ID and Deleted true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
                NewDeletedRevision();
            // Copied before Clear wipes them, so the Destroy event still reports the IDs of the
            // deleted row.
            var DidWeedObservationID = WeedObservationID;
            var DidDiseaseObservationDetailID = DiseaseObservationDetailID;
            lock (typeof(DatabaseLocker))
            {
                string Query = "Update diseaseobservationdetails set deleted = 1 WHERE diseaseobservationdetailid=@diseaseobservationdetailid";
                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(Query, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@diseaseobservationdetailid", DiseaseObservationDetailID);
                        cmd.ExecuteNonQuery();
                        Clear();
                    }
                    conn.Close();
                }
            }

            {
                if (DBInfo.CREventSource != null)
                    DBInfo.CREventSource.DiseaseObservationDetail_Changed(DidWeedObservationID, DidDiseaseObservationDetailID, CREventTypeVerb.Destroy);
            }

            // Set after the event because Clear reset it to false.
            Deleted = true;
        }
    }
}
