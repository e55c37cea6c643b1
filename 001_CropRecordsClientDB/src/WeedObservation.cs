/*
 * Maps one weed observation to a row of the weedobservations SQLite table and keeps the two in
 * step. Load runs a parameterized SELECT and hands the first row to LoadFromDataRow, which fills
 * the properties. SaveObject takes a snapshot through ToFastUpdate and writes it with INSERT OR
 * REPLACE, and Delete only sets the deleted flag. Each of these opens its own connection from
 * DBInfo, so DBInfo must be set first; both constructors set it after init. After a successful
 * write, a change event goes to DBInfo.CREventSource when one is set. WeedObservation_FastUpdate
 * also serves bulk inserts that reuse one command across rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// One row of the weedobservations table.
    /// </summary>
    public class WeedObservation : BaseRow, IWeedObservation
    {
        /// <summary>
        /// BaseRow identifies the row by WeedObservationID, which stays Guid.Empty until a load or
        /// a first save.
        /// </summary>
        override public Guid RowID()
        {
            return WeedObservationID;
        }
        /// <summary>
        /// Guid.Empty means no id has been assigned yet; SaveObject swaps it for a fresh GUID
        /// before writing.
        /// </summary>
        public Guid WeedObservationID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        /// <summary>
        /// Stored as ticks and rebuilt with new DateTime(ticks), so the Kind is not kept: a Utc
        /// value reads back with Kind Unspecified. DateTime.MinValue is stored as 0.
        /// </summary>
        public DateTime ObservationDate { get; set; } = DateTime.MinValue;
        public string ObservationType { get; set; } = "";
        public string Severity { get; set; } = "";
        public Guid FieldMapFileReferenceID { get; set; } = Guid.Empty;
        public string FieldVolunteerRating { get; set; } = "";
        public string Notes { get; set; } = "";
        public Guid FarmContactID { get; set; } = Guid.Empty;

        /// <summary>
        /// Only the id is stored. Each read builds a new FarmContact from DBInfo, so two reads give
        /// separate instances, and assigning null clears the id to Guid.Empty.
        /// </summary>
        public FarmContact FarmContact
        {
            get { return new FarmContact(DBInfo, FarmContactID); }
            set { FarmContactID = value == null ? Guid.Empty : value.FarmContactID; }
        }
        /// <summary>
        /// Written as 1 or 0 and read back as true for any nonzero integer.
        /// </summary>
        public bool Complete { get; set; }
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        public Guid WeedObservationRequestID { get; set; } = Guid.Empty;
        public Guid GPSLocationID { get; set; } = Guid.Empty;

        /// <summary>
        /// This property and FieldMapFileReference each construct a new FileReference for the same
        /// id on every read.
        /// </summary>
        public IFileReference IFieldMapFileReference
        {
            get { return new FileReference(DBInfo, FieldMapFileReferenceID); }
        }

        public FileReference FieldMapFileReference
        {
            get { return new FileReference(DBInfo, FieldMapFileReferenceID); }
        }

        /// <summary>
        /// Like the other navigation properties, this one creates a new object on every get; hold
        /// the result rather than reading it repeatedly in a loop.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get { return new CropPlanting(DBInfo, CropPlantingID); }
        }

        public GPSLocation GPSLocation
        {
            get { return new GPSLocation(DBInfo, GPSLocationID); }
        }

        /// <summary>
        /// Each I-prefixed list method delegates to WeedObservation_Manager and casts the items
        /// into a new list on every call.
        /// </summary>
        public List<IDiseaseObservationDetail> IDiseaseObservationDetails()
        {
            return WeedObservation_Manager.DiseaseObservationDetails(this).Cast<IDiseaseObservationDetail>().ToList();
        }

        public List<IInsectObservationDetail> IInsectObservationDetails()
        {
            return WeedObservation_Manager.InsectObservationDetails(this).Cast<IInsectObservationDetail>().ToList();
        }

        public List<ICropHealthObservationDetail> ICropHealthObservationDetails()
        {
            return WeedObservation_Manager.CropHealthObservationDetails(this).Cast<ICropHealthObservationDetail>().ToList();
        }

        public List<INote> INotes()
        {
            return WeedObservation_Manager.Notes(this).Cast<INote>().ToList();
        }

        public IWeedObservationCropStage IGetCropStageForCropPlantingVariety(Guid cropPlantingVarietyID)
        {
            return WeedObservation_Manager.GetCropStageForCropPlantingVariety(this, cropPlantingVarietyID);
        }

        public List<IWeedObservationDetail> IWeedObservationDetailsSortedByWeedType()
        {
            return WeedObservation_Manager.WeedObservationDetailsSortedByWeedType(this).Cast<IWeedObservationDetail>().ToList();
        }

        /// <summary>
        /// Builds an unloaded row with default values; init runs first so the table and object
        /// names are in place.
        /// </summary>
        public WeedObservation(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Load's result is discarded here: when the id is empty, no row matches or the read
        /// throws, the object keeps its defaults and the constructor gives no sign of it.
        /// </summary>
        public WeedObservation(DBInfo dbinfo, Guid WeedObservationIDToLoad)
        {
            init();
            DBInfo = dbinfo;
            Load(WeedObservationIDToLoad);
        }

        void init()
        {
            TableName = "weedobservations";
            ObjectName = "weedobservation";
        }

        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Calls SaveObject(false), so no new revision is made for this write.
        /// </summary>
        public bool Save(Revision rev)
        {
            return SaveObject(false);
        }

        /// <summary>
        /// A new row with an empty ID gets a fresh GUID; the row is inserted or replaced.
        /// </summary>
        public bool SaveObject(bool AddRevision)
        {
            bool Result = false;
            try
            {
                // Captured before the write, because ExistsInDatabase is set to true afterwards;
                // it decides between a Create and an Update event.
                bool isNew = !ExistsInDatabase;
                // The id is assigned before NewRevision runs and before the parameters are built,
                // so both see the final id. If the write then fails, the new id stays on the
                // object.
                if (WeedObservationID == Guid.Empty)
                {
                    WeedObservationID = Guid.NewGuid();
                }
                if (AddRevision)
                {
                    NewRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(WeedObservation_FastUpdate.InsertSQL, cnn))
                    {
                        // INSERT OR REPLACE overwrites every column of an existing row with this
                        // snapshot, including deleted, so saving an object whose Deleted is true
                        // keeps the row soft-deleted.
                        WeedObservation_FastUpdate.AddParameters(cmd, ToFastUpdate());
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                ExistsInDatabase = true;
                // The event carries the current FieldID and FieldOperationID, and it is raised
                // only after the write has succeeded.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedObservation_Changed(FieldID, WeedObservationID, FieldOperationID, isNew ? CREventTypeVerb.Create : CREventTypeVerb.Update);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                // Any failure, from a revision, the connection or the command, is logged and
                // swallowed, and the method returns false.
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// Every field of the snapshot is a value type or a string, so later changes to this object
        /// do not reach a snapshot already taken.
        /// </summary>
        public WeedObservation_FastUpdate ToFastUpdate()
        {
            return new WeedObservation_FastUpdate()
            {
                WeedObservationID = WeedObservationID,
                CropPlantingID = CropPlantingID,
                ObservationDate = ObservationDate,
                ObservationType = ObservationType,
                Severity = Severity,
                FieldMapFileReferenceID = FieldMapFileReferenceID,
                FieldVolunteerRating = FieldVolunteerRating,
                Notes = Notes,
                FarmContactID = FarmContactID,
                Complete = Complete,
                FieldID = FieldID,
                FieldOperationID = FieldOperationID,
                WeedObservationRequestID = WeedObservationRequestID,
                GPSLocationID = GPSLocationID,
                Deleted = Deleted
            };
        }

        /// <summary>
        /// Reloads by the current id; with an empty id it returns false and leaves the fields as
        /// they are.
        /// </summary>
        public bool Reload()
        {
            return Load(WeedObservationID);
        }

        public bool Load(Guid WeedObservationIDToLoad)
        {
            bool Result = false;
            try
            {
                if (WeedObservationIDToLoad != Guid.Empty)
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        cnn.Open();
                        // SELECT * hands every column to LoadFromDataRow. Because the match is on
                        // the primary id, only the first row is used.
                        using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM weedobservations WHERE weedobservationid=@weedobservationid", cnn))
                        {
                            cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationIDToLoad);
                            using (DataTable tab = new DataTable())
                            {
                                using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                                {
                                    da.Fill(tab);
                                    // With no matching row, Result stays false and no field is
                                    // touched.
                                    if (tab.Rows.Count > 0)
                                    {
                                        LoadFromDataRow(tab.Rows[0]);
                                        Result = true;
                                    }
                                }
                            }
                        }
                        cnn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }

        /// <summary>
        /// Every column except deleted is optional: a missing column or a NULL gives the field's
        /// default, so rows from narrower queries also load. Guid columns are parsed from text, and
        /// a malformed value throws FormatException, which only Load catches.
        /// </summary>
        public void LoadFromDataRow(DataRow row)
        {
            WeedObservationID = row.Table.Columns.Contains("weedobservationid") && row["weedobservationid"] != DBNull.Value ? new Guid(row["weedobservationid"].ToString()) : Guid.Empty;
            CropPlantingID = row.Table.Columns.Contains("cropplantingid") && row["cropplantingid"] != DBNull.Value ? new Guid(row["cropplantingid"].ToString()) : Guid.Empty;
            // A stored tick count of 0, and likewise a NULL, both yield DateTime.MinValue, the
            // same as the field's initial value.
            ObservationDate = row.Table.Columns.Contains("observationdate") && row["observationdate"] != DBNull.Value ? new DateTime(Convert.ToInt64(row["observationdate"])) : default;
            ObservationType = row.Table.Columns.Contains("observationtype") && row["observationtype"] != DBNull.Value ? row["observationtype"].ToString() : "";
            Severity = row.Table.Columns.Contains("severity") && row["severity"] != DBNull.Value ? row["severity"].ToString() : "";
            FieldMapFileReferenceID = row.Table.Columns.Contains("fieldmapfilereferenceid") && row["fieldmapfilereferenceid"] != DBNull.Value ? new Guid(row["fieldmapfilereferenceid"].ToString()) : Guid.Empty;
            FieldVolunteerRating = row.Table.Columns.Contains("fieldvolunteerrating") && row["fieldvolunteerrating"] != DBNull.Value ? row["fieldvolunteerrating"].ToString() : "";
            Notes = row.Table.Columns.Contains("notes") && row["notes"] != DBNull.Value ? row["notes"].ToString() : "";
            FarmContactID = row.Table.Columns.Contains("farmcontactid") && row["farmcontactid"] != DBNull.Value ? new Guid(row["farmcontactid"].ToString()) : Guid.Empty;
            Complete = row.Table.Columns.Contains("complete") && row["complete"] != DBNull.Value ? Convert.ToInt64(row["complete"]) != 0 : default;
            FieldID = row.Table.Columns.Contains("fieldid") && row["fieldid"] != DBNull.Value ? new Guid(row["fieldid"].ToString()) : Guid.Empty;
            FieldOperationID = row.Table.Columns.Contains("fieldoperationid") && row["fieldoperationid"] != DBNull.Value ? new Guid(row["fieldoperationid"].ToString()) : Guid.Empty;
            WeedObservationRequestID = row.Table.Columns.Contains("weedobservationrequestid") && row["weedobservationrequestid"] != DBNull.Value ? new Guid(row["weedobservationrequestid"].ToString()) : Guid.Empty;
            GPSLocationID = row.Table.Columns.Contains("gpslocationid") && row["gpslocationid"] != DBNull.Value ? new Guid(row["gpslocationid"].ToString()) : Guid.Empty;
            // deleted is read without the presence and NULL checks used above. The column must
            // exist and be non-NULL, since Convert.ToInt64(DBNull.Value) throws
            // InvalidCastException.
            Deleted = Convert.ToInt64(row["deleted"]) != 0;
            // Marks the object as stored, so the next SaveObject reports an Update instead of a
            // Create.
            ExistsInDatabase = true;
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays with deleted=1 so the deletion can sync.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool Result = false;
            try
            {
                if (AddRevision)
                {
                    // The deleted revision is recorded before the row is flagged, so if the UPDATE
                    // fails, the revision already exists.
                    NewDeletedRevision();
                }
                using (SQLiteConnection cnn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand("UPDATE weedobservations SET deleted=1 WHERE weedobservationid=@weedobservationid", cnn))
                    {
                        cmd.Parameters.AddWithValue("@weedobservationid", WeedObservationID);
                        // The affected-row count is not checked: an id with no row still ends with
                        // Deleted set, a Destroy event and a true result.
                        cmd.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
                // Keeps the in-memory flag in step, so a later SaveObject writes deleted=1 again
                // instead of restoring the row.
                Deleted = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.WeedObservation_Changed(FieldID, WeedObservationID, FieldOperationID, CREventTypeVerb.Destroy);
                }
                Result = true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.ToString());
            }
            return Result;
        }
    }

    /// <summary>
    /// A weedobservations row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class WeedObservation_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// The 15 column names and parameter names must match AddParameters one for one; a column
        /// added here needs its parameter there.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO weedobservations (weedobservationid,cropplantingid,observationdate,observationtype,severity,fieldmapfilereferenceid,fieldvolunteerrating,notes,farmcontactid,complete,fieldid,fieldoperationid,weedobservationrequestid,gpslocationid,deleted) VALUES (@weedobservationid,@cropplantingid,@observationdate,@observationtype,@severity,@fieldmapfilereferenceid,@fieldvolunteerrating,@notes,@farmcontactid,@complete,@fieldid,@fieldoperationid,@weedobservationrequestid,@gpslocationid,@deleted);";

        /// <summary>
        /// CompareTo reads only this name, so row values never affect the ordering.
        /// </summary>
        public string TableName { get; set; } = "weedobservations";
        public Guid UniqueRowID { get { return WeedObservationID; } }
        public Guid WeedObservationID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public DateTime ObservationDate = DateTime.MinValue;
        public string ObservationType = "";
        public string Severity = "";
        public Guid FieldMapFileReferenceID = Guid.Empty;
        public string FieldVolunteerRating = "";
        public string Notes = "";
        public Guid FarmContactID = Guid.Empty;
        public bool Complete;
        public Guid FieldID = Guid.Empty;
        public Guid FieldOperationID = Guid.Empty;
        public Guid WeedObservationRequestID = Guid.Empty;
        public Guid GPSLocationID = Guid.Empty;
        public bool Deleted;

        /// <summary>
        /// Null strings are written as empty strings, bools as 1L or 0L, and ObservationDate as its
        /// Ticks.
        /// </summary>
        internal static void AddParameters(SQLiteCommand cmd, WeedObservation_FastUpdate row)
        {
            // Clearing first lets one command be filled again for each row when FastInsert2 reuses
            // it.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@weedobservationid", row.WeedObservationID);
            cmd.Parameters.AddWithValue("@cropplantingid", row.CropPlantingID);
            cmd.Parameters.AddWithValue("@observationdate", row.ObservationDate.Ticks);
            cmd.Parameters.AddWithValue("@observationtype", row.ObservationType ?? "");
            cmd.Parameters.AddWithValue("@severity", row.Severity ?? "");
            cmd.Parameters.AddWithValue("@fieldmapfilereferenceid", row.FieldMapFileReferenceID);
            cmd.Parameters.AddWithValue("@fieldvolunteerrating", row.FieldVolunteerRating ?? "");
            cmd.Parameters.AddWithValue("@notes", row.Notes ?? "");
            cmd.Parameters.AddWithValue("@farmcontactid", row.FarmContactID);
            cmd.Parameters.AddWithValue("@complete", row.Complete ? 1L : 0L);
            cmd.Parameters.AddWithValue("@fieldid", row.FieldID);
            cmd.Parameters.AddWithValue("@fieldoperationid", row.FieldOperationID);
            cmd.Parameters.AddWithValue("@weedobservationrequestid", row.WeedObservationRequestID);
            cmd.Parameters.AddWithValue("@gpslocationid", row.GPSLocationID);
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        /// <summary>
        /// With ReuseCommand false, this disposes any earlier Cmd1 and prepares a new one with
        /// InsertSQL on the wrapper's connection. Passing true requires that Cmd1 already holds
        /// InsertSQL from an earlier call. No revision or change event is produced on this path.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            AddParameters(wrapper.Cmd1, this);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }

    /// <summary>
    /// Holds the observation, field and field operation ids, each Guid.Empty until set.
    /// </summary>
    public class WeedObservation_EventArgs : CR_EventArgs
    {
        public Guid WeedObservationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid FieldOperationID = Guid.Empty;
    }
}
