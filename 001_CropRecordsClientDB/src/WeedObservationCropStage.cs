/*
 * Maps one row of the weedobservationcropstages table to an object: the constructor that takes an
 * ID loads it, Save writes it back, and Delete marks it deleted. Save first gives the row a new
 * GUID if it has none. It then selects that ID from the table and passes the object to UpdateSaved
 * or InsertNew. Every database step opens its own SQLite connection while holding the lock on the
 * DatabaseLocker type. After the lock is released, each write raises a change event on
 * DBInfo.CREventSource when one is set. Linked crop and planting-variety objects are not cached:
 * each getter builds a new one from the stored ID.
 */
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class WeedObservationCropStage : BaseRow, IWeedObservationCropStage
    {
        public override Guid RowID()
        {
            return WeedObservationCropStageID;
        }

        /// <summary>
        /// Empty until Load or the first Save; SaveObject replaces an empty value with
        /// Guid.NewGuid() before writing.
        /// </summary>
        public Guid WeedObservationCropStageID { get; set; } = Guid.Empty;
        public Guid WeedObservationID { get; set; } = Guid.Empty;
        public string CropStage { get; set; } = "";
        public Guid CropPlantingVarietyID { get; set; } = Guid.Empty;
        public Guid CropVarietyID { get; set; } = Guid.Empty;
        /// <summary>
        /// Free-text variety name; CropAndVarietyString uses it only when CropVarietyID is empty
        /// and this string is not empty.
        /// </summary>
        public string CropVarietyName { get; set; } = "";

        #region "Properties"
        /// <summary>
        /// Each read constructs a new CropPlantingVariety from DBInfo and the current ID, and the
        /// setter keeps only the ID, so assigning null leaves CropPlantingVarietyID unchanged.
        /// </summary>
        public CropPlantingVariety CropPlantingVariety
        {
            get
            {
                return new CropPlantingVariety(DBInfo, CropPlantingVarietyID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingVarietyID = value.CropPlantingVarietyID;
                }
            }
        }

        /// <summary>
        /// Interface-typed twin of CropPlantingVariety, with the same new-object get and
        /// null-ignoring set.
        /// </summary>
        public ICropPlantingVariety ICropPlantingVariety
        {
            get
            {
                return new CropPlantingVariety(DBInfo, CropPlantingVarietyID);
            }
            set
            {
                if (value != null)
                {
                    CropPlantingVarietyID = value.CropPlantingVarietyID;
                }
            }
        }

        /// <summary>
        /// Like the planting-variety property: each get builds a new CropVariety from
        /// CropVarietyID, and a null set changes nothing.
        /// </summary>
        public CropVariety CropVariety
        {
            get
            {
                return new CropVariety(DBInfo, CropVarietyID);
            }
            set
            {
                if (value != null)
                {
                    CropVarietyID = value.CropVarietyID;
                }
            }
        }

        public ICropVariety ICropVariety
        {
            get
            {
                return new CropVariety(DBInfo, CropVarietyID);
            }
            set
            {
                if (value != null)
                {
                    CropVarietyID = value.CropVarietyID;
                }
            }
        }

        /// <summary>
        /// Chooses the text in a fixed order: the looked-up CropVariety when CropVarietyID is set,
        /// else CropVarietyName, else the planting variety's string. For example, an empty
        /// CropVarietyID with CropVarietyName "Oats" returns "Oats" without any lookup.
        /// </summary>
        public string CropAndVarietyString
        {
            get
            {
                if (CropVarietyID != Guid.Empty)
                {
                    return CropVariety.CropAndVarietyString;
                }
                else if (CropVarietyName != "")
                {
                    return CropVarietyName;
                }
                else
                {
                    return CropPlantingVariety.CropAndVarietyPlantedString;
                }
            }
        }

        #endregion "Properties"

        /// <summary>
        /// Creates an unsaved row with all IDs empty; the first Save gives it an ID and inserts it.
        /// </summary>
        public WeedObservationCropStage(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the row at once. If the row is missing, the object keeps the requested ID and all
        /// other fields are cleared, so a later Save inserts a row under that ID.
        /// </summary>
        public WeedObservationCropStage(DBInfo dbinfo, Guid WeedObservationCropStageID)
        {
            init();
            DBInfo = dbinfo;
            Load(WeedObservationCropStageID);
        }

        private void init()
        {
            TableName = "weedobservationcropstages";
            ObjectName = "weedobservationcropstage";
        }

        /// <summary>
        /// Returns true only when a row with this ID exists. The ID is assigned first and
        /// reassigned after Clear on a miss, so it survives failure. An empty GUID skips the query
        /// and returns false.
        /// </summary>
        public bool Load(Guid WeedObservationCropStageIDToLoad)
        {
            WeedObservationCropStageID = WeedObservationCropStageIDToLoad;
            var success = false;
            if (WeedObservationCropStageIDToLoad != Guid.Empty)
            {
                // Every query and write in this class takes this same lock on the DatabaseLocker
                // type, so they never run at the same time as one another.
                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    string sql = @"SELECT * FROM weedobservationcropstages WHERE weedobservationcropstageid=@weedobservationcropstageid";
                    using (var avconn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        avconn.Open();
                        using (var cmd = new SQLiteCommand(sql, avconn))
                        {
                            cmd.Parameters.AddWithValue("@weedobservationcropstageid", WeedObservationCropStageIDToLoad);
                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                // The adapter is given TimingLogger along with the command; at
                                // most one row can match, since the ID is the table's primary key.
                                sda.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    var Row = dt.Rows[0];
                                    WeedObservationID = (Guid)Row["weedobservationid"];
                                    CropStage = Row["cropstage"].ToString();
                                    CropPlantingVarietyID = (Guid)Row["cropplantingvarietyid"];
                                    // deleted is stored as an INTEGER and comes back as Int64; any
                                    // nonzero value means deleted.
                                    Int64 deletedInt = (Int64)Row["deleted"];
                                    Deleted = deletedInt != 0;
                                    CropVarietyID = (Guid)Row["cropvarietyid"];
                                    CropVarietyName = Row["cropvarietyname"].ToString();
                                    success = true;
                                }
                            }
                        }
                        avconn.Close();
                    }
                }
            }
            if (success == false)
            {
                // Clear also wipes the ID, hence the reassignment just after.
                Clear();
                WeedObservationCropStageID = WeedObservationCropStageIDToLoad;
            }
            return success;
        }

        /// <summary>
        /// Resets every field, the ID and Deleted included; a caller that still needs the IDs must
        /// copy them first, as Delete does.
        /// </summary>
        private void Clear()
        {
            WeedObservationCropStageID = Guid.Empty;
            WeedObservationID = Guid.Empty;
            CropStage = "";
            CropPlantingVarietyID = Guid.Empty;
            CropVarietyID = Guid.Empty;
            CropVarietyName = "";
            Deleted = false;
        }

        #region "SaveCode"

        /// <summary>
        /// Writes the row without recording a new revision, because SaveObject is passed false.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Writes the row and records a revision through NewRevision before the update or insert.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// An object with an empty ID gets a fresh GUID here, so it finds no row and is inserted. A
        /// loaded or previously saved object finds its row and is updated.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            if (WeedObservationCropStageID == Guid.Empty)
            {
                WeedObservationCropStageID = Guid.NewGuid();
            }

            var found = false;
            lock (typeof(DatabaseLocker))
            {
                string sql = "Select weedobservationcropstageid From weedobservationcropstages WHERE weedobservationcropstageid=@weedobservationcropstageid";
                using (SQLiteConnection InspectionsDataConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand Command = new SQLiteCommand(sql, InspectionsDataConnection))
                    {
                        InspectionsDataConnection.Open();
                        Command.Parameters.AddWithValue("@weedobservationcropstageid", WeedObservationCropStageID);
                        using (SRSQLiteDataAdapter DataAdapter = new SRSQLiteDataAdapter(Command, TimingLogger))
                        {
                            DataTable DataTable = new DataTable();
                            DataAdapter.Fill(DataTable);
                            if (DataTable != null && DataTable.Rows.Count > 0)
                            {
                                found = true;
                            }
                        }
                        InspectionsDataConnection.Close();
                    }
                }
            }
            if (found)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Overwrites every column of the existing row, storing Deleted as 1 or 0. It then sets
        /// ExistsInDatabase and raises an Update event carrying the observation, row and
        /// planting-variety IDs.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                string sql = @"UPDATE weedobservationcropstages SET weedobservationid=@weedobservationid,cropstage=@cropstage,cropplantingvarietyid=@cropplantingvarietyid,deleted=@deleted,cropvarietyid=@cropvarietyid,cropvarietyname=@cropvarietyname  WHERE weedobservationcropstageid=@weedobservationcropstageid;";
                using (SQLiteConnection avconn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    avconn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, avconn))
                    {
                        cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
                        cmd.Parameters.AddWithValue("@cropstage", CropStage);
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        cmd.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);
                        cmd.Parameters.AddWithValue("@weedobservationcropstageid", WeedObservationCropStageID);
                        cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
                        cmd.ExecuteNonQuery();
                    }
                    avconn.Close();
                }
                ExistsInDatabase = true;
            }
            // The event is raised after the lock block ends, so listeners run without holding the
            // database lock.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.WeedObservationCropStage_Changed(WeedObservationID, WeedObservationCropStageID, CropPlantingVarietyID, CREventTypeVerb.Update);
            }
        }

        /// <summary>
        /// Writes the same columns as UpdateSaved, but as an INSERT, then raises a Create event. An
        /// ID that already exists makes the insert fail on the primary key.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            DateTime utc = DateTime.Now.ToUniversalTime();
            lock (typeof(DatabaseLocker))
            {
                string sql = @"INSERT INTO weedobservationcropstages (weedobservationcropstageid,deleted,weedobservationid,cropstage,cropplantingvarietyid,cropvarietyid,cropvarietyname) VALUES (@weedobservationcropstageid,@deleted,@weedobservationid,@cropstage,@cropplantingvarietyid,@cropvarietyid,@cropvarietyname);";
                using (SQLiteConnection avconn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    avconn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, avconn))
                    {
                        cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
                        cmd.Parameters.AddWithValue("@cropstage", CropStage);
                        cmd.Parameters.AddWithValue("@cropplantingvarietyid", CropPlantingVarietyID);
                        cmd.Parameters.AddWithValue("@weedobservationcropstageid", WeedObservationCropStageID);
                        cmd.Parameters.AddWithValue("@cropvarietyid", CropVarietyID);
                        cmd.Parameters.AddWithValue("@cropvarietyname", CropVarietyName);
                        cmd.Parameters.AddWithValue("@deleted", Deleted ? 1 : 0);
                        cmd.ExecuteNonQuery();
                    }
                    avconn.Close();
                }
                ExistsInDatabase = true;
            }

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.WeedObservationCropStage_Changed(WeedObservationID, WeedObservationCropStageID, CropPlantingVarietyID, CREventTypeVerb.Create);
            }
        }

        #endregion "SaveCode"

        /// <summary>
        /// Marks the row deleted and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Sets deleted = 1 instead of removing the row, so Load still finds the row with Deleted
        /// true. The IDs are copied first because Clear wipes them, and the Destroy event still
        /// needs them.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }
            var weedobservationid = WeedObservationID;
            var weedobservationcropstageid = WeedObservationCropStageID;
            var cropplantingvarietyid = CropPlantingVarietyID;
            lock (typeof(DatabaseLocker))
            {
                string sql = @"Update weedobservationcropstages set deleted = 1 WHERE weedobservationcropstageid=@weedobservationcropstageid";
                using (SQLiteConnection InspectionsDataConnection = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand Command = new SQLiteCommand(sql, InspectionsDataConnection))
                    {
                        InspectionsDataConnection.Open();
                        Command.Parameters.AddWithValue("@weedobservationcropstageid", WeedObservationCropStageID);
                        Command.ExecuteNonQuery();
                        Clear();
                    }
                    InspectionsDataConnection.Close();
                }
            }
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.WeedObservationCropStage_Changed(weedobservationid, weedobservationcropstageid, cropplantingvarietyid, CREventTypeVerb.Destroy);
            }
            // Set after Clear, which had reset Deleted to false, so the object ends with empty IDs
            // and Deleted true.
            Deleted = true;
        }
    }
}
