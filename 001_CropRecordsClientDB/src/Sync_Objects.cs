/*
 * Stores and syncs two kinds of records: fertility plans and fertilizer rate units. For outgoing
 * sync, each `_Sync` class loads the local row for a revision and copies it into a V2 payload;
 * only the ID is filled when either the row or the revision is deleted. Incoming revisions go to a
 * dispatcher factory, which sends version 1 payloads to a V1 factory and all others to a V2
 * factory. The version factories either save the row directly or append a FastUpdate row and its
 * revision to a shared list. FertilizerRateUnit does its own SQLite reads and writes under one
 * shared lock, with soft deletes and change events, and its extension methods reorder units by
 * swapping SortOrder values.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using System.IO;
using System.Data.SQLite;
using System.Data;
using System.Data.Common;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;


namespace CropRecordsClientDB
{
    #region FertilityPlan



    /// <summary>
    /// The outgoing side is registered under the plural name, while the factory that handles
    /// received data is registered under the singular name.
    /// </summary>
    [Attribute_SyncObjectName_Revision("fertilityplans")] //locally we use the table name
    public class FertilityPlan_Sync : IObj_Sync
    {
        /// <summary>
        /// LatestVersion is 2, which matches the Obj_FertilityPlan_V2 shape that ToSyncObject
        /// always builds.
        /// </summary>
        public FertilityPlan_Sync()
        {
            ObjectName = "fertilityplan";
            ObjectNamePlural = "fertilityplans";
            LatestVersion = 2; //starts at 0
        }


        /// <summary>
        /// FertilityPlanID is set again after construction so the payload carries the revision's
        /// row ID whatever the load left in the object.
        /// </summary>
        protected override Object GetSyncObject(Revision revision)
        {
            FertilityPlan obj = new FertilityPlan(revision.DBInfo, revision.RowID);
            obj.FertilityPlanID = revision.RowID;


            return ToSyncObject(obj, revision);

        }

        /// <summary>
        /// Builds the payload from an already loaded plan; the revision is read only for its
        /// Deleted flag.
        /// </summary>
        public Object ToSyncObject(FertilityPlan fertilityplan, Revision revision)
        {
            //create a copy of the object we want to exist on the server
            object toreturn = null;


            try
            {

                Obj_FertilityPlan_V2 toreturn_human = new Obj_FertilityPlan_V2();

                // The ID is copied before the deleted check, so a deleted plan still produces a
                // payload that names which row it was.
                toreturn_human.FertilityPlanID = fertilityplan.FertilityPlanID;

                //only if it hasn't been marked deleted do we bother populating the made-up object. It'll save you a world of headaches.
                if (fertilityplan.Deleted == false && revision.Deleted == false)
                {
                    // This block runs only when neither flag is set; for example, a live local row
                    // paired with a deleted revision sends just the ID.
                    toreturn_human.CropYear = fertilityplan.CropYear;
                    toreturn_human.FarmID = fertilityplan.FarmID;
                    toreturn_human.FarmContactID = fertilityplan.FarmContactID;

                    toreturn_human.Description = fertilityplan.Description;

                    toreturn_human.DateCreated = fertilityplan.DateCreated;

                    toreturn_human.FertilityPlanTitle = fertilityplan.FertilityPlanTitle;
                    toreturn_human.PriceListID = fertilityplan.PriceListID;

                    //note: FertilityPlanElements are not encapsulated within FertilityPlans, and can be synced nearly independently

                }

                toreturn = toreturn_human;
            }

            catch { }

            // Returns null if anything above threw, because the empty catch discards the exception
            // and toreturn was never assigned.
            return toreturn;
        }
    }
    [Attribute_SyncObjectName_Received("fertilityplan")]
    [SRDISingleton]
    internal class Obj_FertilityPlan_Factory : IObj_Factory
    {
        /// <summary>
        /// Both version handlers are supplied through the constructor and kept for the lifetime of
        /// this singleton.
        /// </summary>
        Obj_FertilityPlan_V1_Factory obj_FertilityPlan_V1_Factory;
        Obj_FertilityPlan_V2_Factory obj_FertilityPlan_V2_Factory;


        public Obj_FertilityPlan_Factory(Obj_FertilityPlan_V1_Factory obj_FertilityPlan_V1_Factory, Obj_FertilityPlan_V2_Factory obj_FertilityPlan_V2_Factory)
        {

            this.obj_FertilityPlan_V1_Factory = obj_FertilityPlan_V1_Factory;
            this.obj_FertilityPlan_V2_Factory = obj_FertilityPlan_V2_Factory;

        }

        /// <summary>
        /// ObjectVersion 1 goes to the V1 handler; every other value, including 0, 2 or a higher
        /// number, falls through to the V2 handler. Only the FastUpdates overload is routed from
        /// here.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return obj_FertilityPlan_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }

            return obj_FertilityPlan_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }



    [SRDISingleton()]
    internal class Obj_FertilityPlan_V1_Factory
    {


        /// <summary>
        /// Direct-save path: deserializes the JSON payload, loads the plan by its ID, overwrites
        /// its fields and saves it. Any exception, from the JSON through the save, is caught and
        /// reported as Success false with the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_FertilityPlan_V1 ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilityPlan_V1>(revision.ObjectData);

                FertilityPlan fertilityplan = new FertilityPlan(revision.DBInfo, ObjData.FertilityPlanID);

                fertilityplan.FertilityPlanID = ObjData.FertilityPlanID;

                // SpecifyKind labels the deserialized time as UTC without shifting its clock
                // value; the fast path below copies DateCreated without relabelling it.
                fertilityplan.DateCreated = DateTime.SpecifyKind(ObjData.DateCreated, DateTimeKind.Utc);

                // V1 sends CropYear as a string. When it doesn't parse as an int (for example ""
                // or "2019-20"), CropYear keeps whatever the object held after construction.
                int cropyear = 0;
                if (int.TryParse(ObjData.CropYear, out cropyear))
                {
                    fertilityplan.CropYear = cropyear;
                }

                fertilityplan.FarmID = ObjData.FarmID;
                fertilityplan.FarmContactID = ObjData.FarmContactID;
                fertilityplan.Description = ObjData.Description;
                fertilityplan.FertilityPlanTitle = ObjData.FertilityPlanTitle;

                // The deleted state comes from the revision envelope, not from the payload.
                fertilityplan.Deleted = revision.Deleted;

                // The database revision is built from the incoming revision and the plan, then
                // handed to Save so the row and its revision are stored together.
                Revision databaserevision = revision.ToDatabaseRevision(ObjData.FertilityPlanID, fertilityplan);

                fertilityplan.Save(databaserevision);

                processRevisionResult.Success = true;

            }
            catch (Exception exc)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FertilityPlan_V1_Factory.ProcessRevision Failed: " + exc.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Fast path: nothing touches the database here. The payload becomes a FastUpdate row, and
        /// that row plus its revision are appended to the caller's FastUpdates list, which grows by
        /// two on success.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_FertilityPlan_V1 ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilityPlan_V1>(revision.ObjectData);

                // A fresh FastUpdate object is used instead of loading the stored row, so any
                // field not copied below keeps that type's default rather than the stored value.
                FertilityPlan_FastUpdate fertilityplan = new FertilityPlan_FastUpdate();

                fertilityplan.FertilityPlanID = ObjData.FertilityPlanID;

                fertilityplan.DateCreated = ObjData.DateCreated;

                int cropyear = 0;
                // An unparsable V1 crop year leaves the FastUpdate default in place.
                if (int.TryParse(ObjData.CropYear, out cropyear))
                {
                    fertilityplan.CropYear = cropyear;
                }

                fertilityplan.FarmID = ObjData.FarmID;
                fertilityplan.FarmContactID = ObjData.FarmContactID;
                fertilityplan.Description = ObjData.Description;
                fertilityplan.FertilityPlanTitle = ObjData.FertilityPlanTitle;

                fertilityplan.Deleted = revision.Deleted;

                // The fast revision is built from the row ID and the table name alone, with no
                // loaded object.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(ObjData.FertilityPlanID, fertilityplan.TableName);

                // The row goes in before its revision. If an earlier line throws, neither is added
                // and the result reports the failure.
                FastUpdates.Add(fertilityplan);
                FastUpdates.Add(databaserevision);

                processRevisionResult.Success = true;

            }
            catch (Exception exc)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FertilityPlan_V1_Factory.ProcessRevision Failed: " + exc.ToString();
            }
            return processRevisionResult;
        }

    }


    /// <summary>
    /// Handles version 2 payloads. It follows the same steps as the V1 handler, except that
    /// CropYear already arrives as an int and PriceListID is also carried.
    /// </summary>
    [SRDISingleton()]
    internal class Obj_FertilityPlan_V2_Factory
    {

        /// <summary>
        /// Direct-save path for V2 payloads; failures are caught and returned as Success false with
        /// the exception text.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_FertilityPlan_V2 ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilityPlan_V2>(revision.ObjectData);

                FertilityPlan fertilityplan = new FertilityPlan(revision.DBInfo, ObjData.FertilityPlanID);

                fertilityplan.FertilityPlanID = ObjData.FertilityPlanID;

                // Marked as UTC here, as in the V1 direct path.
                fertilityplan.DateCreated = DateTime.SpecifyKind(ObjData.DateCreated, DateTimeKind.Utc);

                // No parsing is needed, since the V2 payload holds CropYear as an int.
                fertilityplan.CropYear = ObjData.CropYear;
                fertilityplan.FarmID = ObjData.FarmID;
                fertilityplan.FarmContactID = ObjData.FarmContactID;
                fertilityplan.Description = ObjData.Description;
                fertilityplan.FertilityPlanTitle = ObjData.FertilityPlanTitle;

                // PriceListID exists only in V2 payloads; the V1 handlers never set it.
                fertilityplan.PriceListID = ObjData.PriceListID;

                fertilityplan.Deleted = revision.Deleted;

                Revision databaserevision = revision.ToDatabaseRevision(ObjData.FertilityPlanID, fertilityplan);

                fertilityplan.Save(databaserevision);

                processRevisionResult.Success = true;

            }
            catch (Exception exc)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FertilityPlan_V2_Factory.ProcessRevision Failed: " + exc.ToString();
            }
            return processRevisionResult;
        }

        /// <summary>
        /// Fast path for V2: appends the FastUpdate row and its revision to FastUpdates without
        /// touching the database.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            try
            {
                Obj_FertilityPlan_V2 ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilityPlan_V2>(revision.ObjectData);

                // Starts from defaults rather than the stored row, as in the V1 fast path.
                FertilityPlan_FastUpdate fertilityplan = new FertilityPlan_FastUpdate();

                fertilityplan.FertilityPlanID = ObjData.FertilityPlanID;

                fertilityplan.DateCreated = ObjData.DateCreated;

                fertilityplan.CropYear = ObjData.CropYear;
                fertilityplan.FarmID = ObjData.FarmID;
                fertilityplan.FarmContactID = ObjData.FarmContactID;
                fertilityplan.Description = ObjData.Description;
                fertilityplan.FertilityPlanTitle = ObjData.FertilityPlanTitle;

                fertilityplan.PriceListID = ObjData.PriceListID;

                fertilityplan.Deleted = revision.Deleted;

                // The revision is keyed by row ID and the FastUpdate object's TableName.
                Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(ObjData.FertilityPlanID, fertilityplan.TableName);

                // The row is appended before its revision, keeping the same pair order as the V1
                // fast path.
                FastUpdates.Add(fertilityplan);
                FastUpdates.Add(databaserevision);

                processRevisionResult.Success = true;

            }
            catch (Exception exc)
            {
                processRevisionResult.Success = false;
                processRevisionResult.ErrorMessage = "Obj_FertilityPlan_V2_Factory.ProcessRevision Failed: " + exc.ToString();
            }
            return processRevisionResult;
        }



    }











    #endregion

    #region FertilizerRateUnits


    /// <summary>
    /// A fertilizer rate unit stored in the fertilizerrateunits SQLite table. It loads itself in
    /// the constructor, saves by checking whether the row exists and then updating or inserting,
    /// and deletes by setting the deleted flag. It raises a change event after each write when an
    /// event source is set.
    /// </summary>
    public class FertilizerRateUnit : BaseRow, IComparable<FertilizerRateUnit>, CropRecordsPCL.Models.IFertilizerRateUnit
    {
        #region Properties
        /// <summary>
        /// Guid.Empty means no ID has been assigned yet. SaveObject fills it on the first save, and
        /// Load and ClearObject reset it to Empty when no row is found.
        /// </summary>
        public Guid FertilizerRateUnitID
        {
            get; set;
        } = Guid.Empty;


        public string UnitOf
        {
            get; set;
        } = string.Empty;


        public string UnitPer
        {
            get; set;
        } = string.Empty;


        public string Unit
        {
            get; set;
        } = string.Empty;


        /// <summary>
        /// Defaults to the current local time in ticks, so objects created later start with larger
        /// values until a load or a reorder replaces them.
        /// </summary>
        public long SortOrder
        {
            get; set;
        } = DateTime.Now.Ticks;



        public string MeasurementSystem
        {
            get;
            set;
        } = string.Empty;


        #endregion

        /// <summary>
        /// Supplies the row's key to the base class.
        /// </summary>
        public override Guid RowID()
        {
            return FertilizerRateUnitID;
        }

        public FertilizerRateUnit(DBInfo dbinfo)
        {
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads on construction. If the ID is Empty or not in the table, the object comes back
        /// cleared, with FertilizerRateUnitID set to Guid.Empty.
        /// </summary>
        public FertilizerRateUnit(DBInfo dbinfo, Guid FertilizerRateUnitID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(FertilizerRateUnitID);
        }


        /// <summary>
        /// Sets the table and object names for the base class; both constructors call this first.
        /// </summary>
        private void init()
        {
            TableName = "fertilizerrateunits";
            ObjectName = "fertilizerrateunit";
        }


        #region Save Delete Load


        /// <summary>
        /// Saves and records a new revision through NewRevision.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }

        /// <summary>
        /// Saves without recording a new revision; this is the form the sync factory uses when
        /// applying a received revision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }

        /// <summary>
        /// Decides between update and insert by querying for the ID. The existence check and the
        /// later write each take the lock separately.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {

            // A new Guid can't already be in the table, so the first save of a new object always
            // ends in InsertNew.
            if (FertilizerRateUnitID == Guid.Empty)
            {
                FertilizerRateUnitID = Guid.NewGuid();
            }

            bool Found = false;

            // Every database access in this class locks typeof(DatabaseLocker), which serializes
            // it with any other code that locks the same type.
            lock (typeof(DatabaseLocker))
            {
                string query = "Select fertilizerrateunitid From fertilizerrateunits WHERE fertilizerrateunitid=@fertilizerrateunitid";


                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@fertilizerrateunitid", FertilizerRateUnitID);

                    using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                    {

                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        // Only the existence of a row matters here; its column values are not
                        // compared with the object.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            Found = true;
                        }

                    }
                    conn.Close();
                }
            }


            if (Found)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }

        }


        /// <summary>
        /// Returns true and fills the object when a row is found, soft-deleted rows included, in
        /// which case Deleted becomes true. An Empty ID or a missing row clears the object and
        /// returns false.
        /// </summary>
        public bool Load(Guid FertilizerRateUnitIDToLoad)
        {
            bool toreturn = false;

            if (FertilizerRateUnitIDToLoad != Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string query = "SELECT * FROM fertilizerrateunits WHERE fertilizerrateunitid=@fertilizerrateunitid";

                    using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        conn.Open();

                        using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                        {

                            cmd.Parameters.AddWithValue("@fertilizerrateunitid", FertilizerRateUnitIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {

                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];

                                    FertilizerRateUnitID = FertilizerRateUnitIDToLoad;
                                    
                                    // These direct casts expect sortorder and deleted to come back
                                    // as 64-bit integers.
                                    SortOrder = (long)dr["sortorder"];
                                    UnitOf = dr["unitof"].ToString();
                                    UnitPer = dr["unitper"].ToString();
                                    // The fertilizerrateunit column holds the Unit property.
                                    Unit = dr["fertilizerrateunit"].ToString();
                                    long Deleted_TMEP = ((long)dr["deleted"]);
                                    MeasurementSystem = dr["measurementsystem"].ToString();


                                    // Any nonzero stored value reads as deleted, not only 1.
                                    if (Deleted_TMEP == 0)
                                    {
                                        Deleted = false;
                                    }
                                    else
                                    {
                                        Deleted = true;
                                    }

                                    toreturn = true;
                                    ExistsInDatabase = true;
                                }

                            }
                        }
                        conn.Close();
                    }
                }
            }

            if (toreturn == false)
            {
                ClearObject();
            }
            return toreturn;
        }

        /// <summary>
        /// Optionally records a revision first, then writes every column for this ID. It raises an
        /// Update event while still holding the lock.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE fertilizerrateunits SET fertilizerrateunit=@fertilizerrateunit,unitof=@unitof,unitper=@unitper,sortorder=@sortorder,measurementsystem=@measurementsystem,deleted=@deleted  WHERE fertilizerrateunitid=@fertilizerrateunitid;";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizerrateunit", Unit);
                        cmd.Parameters.AddWithValue("@unitof", UnitOf);
                        cmd.Parameters.AddWithValue("@unitper", UnitPer);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@measurementsystem", MeasurementSystem);
                        cmd.Parameters.AddWithValue("@fertilizerrateunitid", FertilizerRateUnitID);

                        // Stores the bool as 1 or 0, the encoding Load reads back.
                        Int64 Deleted_TEMP = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", Deleted_TEMP);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilizerRateUnit_Changed(FertilizerRateUnitID, CREventTypeVerb.Update);
                }
            }
        }

        /// <summary>
        /// Same column set and parameter encoding as UpdateSaved, but inserts the row and raises a
        /// Create event.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision == true)
            {
                NewRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                string query = "INSERT INTO fertilizerrateunits (fertilizerrateunitid,fertilizerrateunit,unitof,unitper,sortorder,measurementsystem,deleted) VALUES (@fertilizerrateunitid,@fertilizerrateunit,@unitof,@unitper,@sortorder,@measurementsystem,@deleted);";

                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizerrateunit", Unit);
                        cmd.Parameters.AddWithValue("@unitof", UnitOf);
                        cmd.Parameters.AddWithValue("@unitper", UnitPer);
                        cmd.Parameters.AddWithValue("@sortorder", SortOrder);
                        cmd.Parameters.AddWithValue("@measurementsystem", MeasurementSystem);
                        cmd.Parameters.AddWithValue("@fertilizerrateunitid", FertilizerRateUnitID);

                        Int64 Deleted_TEMP = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", Deleted_TEMP);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                ExistsInDatabase = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilizerRateUnit_Changed(FertilizerRateUnitID, CREventTypeVerb.Create);
                }
            }
        }

        /// <summary>
        /// Restores the defaults; SortOrder gets a fresh ticks value rather than the one the
        /// property initializer produced earlier.
        /// </summary>
        private void ClearObject()
        {
            FertilizerRateUnitID = Guid.Empty;
            
            SortOrder = DateTime.Now.Ticks;
            MeasurementSystem = string.Empty;
            UnitOf = string.Empty;
            UnitPer = string.Empty;
            Unit = string.Empty;
            Deleted = false;
            ExistsInDatabase = false;
        }


        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted=1, and a deleted revision is
        /// recorded first when AddRevision is true.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The ID is captured here because ClearObject below sets FertilizerRateUnitID to
            // Empty; without the copy, the Destroy event would carry Guid.Empty.
            Guid DeletedFertilizerRateUnitID = FertilizerRateUnitID;

            lock (typeof(DatabaseLocker))
            {
                string query = "Update fertilizerrateunits set deleted=1 WHERE fertilizerrateunitid=@fertilizerrateunitid";


                using (SQLiteConnection conn = new SQLiteConnection(DBInfo.ConnectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                {
                    conn.Open();
                    cmd.Parameters.AddWithValue("@fertilizerrateunitid", FertilizerRateUnitID);

                    cmd.ExecuteNonQuery();

                    ClearObject();
                    conn.Close();
                }
            }
            // After a delete the object has an Empty ID and Deleted true. Saving it again would
            // generate a new Guid and insert a new, already deleted row.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilizerRateUnit_Changed(DeletedFertilizerRateUnitID, CREventTypeVerb.Destroy);
            }
        }
        #endregion

        #region IComparable
        /// <summary>
        /// Orders by the Unit text using string.CompareTo, which compares using the current
        /// culture.
        /// </summary>
        public int CompareTo(FertilizerRateUnit other)
        {
            return this.Unit.CompareTo(other.Unit);
        }
        #endregion
    }

    /// <summary>
    /// Event data that identifies the changed rate unit by ID.
    /// </summary>
    public class FertilizerRateUnit_EventArgs : CR_EventArgs
    {
        public Guid FertilizerRateUnitID = Guid.Empty;

        public FertilizerRateUnit_EventArgs() : base() { }
    }

    #region FastUpdate

    /// <summary>
    /// Column values for one fertilizerrateunits row, kept as plain fields and written by
    /// FastInsert2 without the load, lock or events that FertilizerRateUnit uses.
    /// </summary>
    public class FertilizerRateUnit_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<CropRecordsPCL.Models.IBaseRow_FastUpdate>
    {
        #region Properties
        public Guid UniqueRowID
        {
            get
            {
                return FertilizerRateUnitID;
            }
        }

        /// <summary>
        /// Used by CompareTo, and by the sync factory to key the matching fast revision.
        /// </summary>
        public string TableName
        {
            get; set;
        } = "fertilizerrateunits";


        #endregion

        #region Column Propeties

        public Guid FertilizerRateUnitID = Guid.Empty;

        public string UnitOf = string.Empty;

        public string UnitPer = string.Empty;

        public string Unit = string.Empty;

        public long SortOrder = DateTime.Now.Ticks;

        public bool Deleted = false;


        public string MeasurementSystem = string.Empty;

        #endregion

        /// <summary>
        /// Writes this row through the wrapper's shared command. A call with ReuseCommand false
        /// rebuilds Cmd1 with the query and seven parameters. A call with true only assigns new
        /// values, so it relies on an earlier false call having set up this same query. The cast
        /// expects a CommandWrapperSQLite and throws InvalidCastException for any other wrapper.
        /// </summary>
        public void FastInsert2(CropRecordsPCL.Models.ICommandWrapper commandWrapper, bool ReuseCommand)
        {

            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = commandWrapperSQLite.Cmd1;


            // Any previous command is disposed first, because it may still hold another table's
            // query and parameters.
            if (!ReuseCommand)
            {
                //dispose  previous, create new
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }

                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();


                // INSERT OR REPLACE lets a row that conflicts on a unique key overwrite the
                // existing row instead of failing.
                string query_final = "INSERT OR REPLACE INTO fertilizerrateunits (fertilizerrateunitid,fertilizerrateunit,unitof,unitper,sortorder,measurementsystem,deleted) VALUES (@fertilizerrateunitid,@fertilizerrateunit,@unitof,@unitper,@sortorder,@measurementsystem,@deleted);";

                cmd.CommandText = query_final;

                SQLiteParameter param_fertilizerrateunitid = cmd.CreateParameter();
                SQLiteParameter param_fertilizerrateunit = cmd.CreateParameter();
                SQLiteParameter param_unitof = cmd.CreateParameter();
                SQLiteParameter param_unitper = cmd.CreateParameter();
                SQLiteParameter param_sortorder = cmd.CreateParameter();
                SQLiteParameter param_measurementsystem = cmd.CreateParameter();
                SQLiteParameter param_deleted = cmd.CreateParameter();

                param_fertilizerrateunitid.ParameterName = "@fertilizerrateunitid";
                param_fertilizerrateunit.ParameterName = "@fertilizerrateunit";
                param_unitof.ParameterName = "@unitof";
                param_unitper.ParameterName = "@unitper";
                param_sortorder.ParameterName = "@sortorder";
                param_measurementsystem.ParameterName = "@measurementsystem";
                param_deleted.ParameterName = "@deleted";

                // The order of these Adds fixes the positions used below: 0 id, 1 unit, 2 unitof,
                // 3 unitper, 4 sortorder, 5 measurementsystem, 6 deleted.
                cmd.Parameters.Add(param_fertilizerrateunitid);
                cmd.Parameters.Add(param_fertilizerrateunit);
                cmd.Parameters.Add(param_unitof);
                cmd.Parameters.Add(param_unitper);
                cmd.Parameters.Add(param_sortorder);
                cmd.Parameters.Add(param_measurementsystem);
                cmd.Parameters.Add(param_deleted);
            }

            // Values are assigned by position, so reordering the Adds above without changing these
            // lines would write columns into the wrong places.
            cmd.Parameters[0].Value = FertilizerRateUnitID;
            cmd.Parameters[1].Value = Unit;
            cmd.Parameters[2].Value = UnitOf;
            cmd.Parameters[3].Value = UnitPer;
            cmd.Parameters[4].Value = SortOrder;
            cmd.Parameters[5].Value = MeasurementSystem;

            // Uses the same 1/0 deleted encoding as FertilizerRateUnit.
            long Deleted_TEMP = Deleted ? 1 : 0;
            cmd.Parameters[6].Value = Deleted_TEMP;


            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only by table name using a logical string comparison, so sorting a list of
        /// queued rows puts rows of the same table next to each other.
        /// </summary>
        public int CompareTo(CropRecordsPCL.Models.IBaseRow_FastUpdate baserow2)
        {
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

    #endregion


    /// <summary>
    /// Reorders rate units by swapping SortOrder with a neighbour in the list that
    /// Common.FertilizerRateUnits returns. Both changed rows are saved through Save(), so each move
    /// records two revisions.
    /// </summary>
    public static class FertilizerRateUnit_Manager
    {

        /// <summary>
        /// Returns false when the unit is first in the list or is not found in it.
        /// </summary>
        public static bool MoveUp(this FertilizerRateUnit fertilizerRateUnit)
        {
            bool toreturn = false;

            List<FertilizerRateUnit> orderedlist = Common.FertilizerRateUnits(fertilizerRateUnit.DBInfo);
            FertilizerRateUnit prev = null;

            foreach (FertilizerRateUnit frtemp in orderedlist)
            {
                if (frtemp.FertilizerRateUnitID == fertilizerRateUnit.FertilizerRateUnitID)
                {
                    //match. Time to do stuff.
                    if (prev == null)
                    {
                        //nothing to do.
                        break;
                    }

                    // Swaps the two values. With prev at 3 and this unit at 7, this unit becomes 3
                    // and prev becomes 7.
                    long prevsortorder = prev.SortOrder;
                    long thissortorder_old = fertilizerRateUnit.SortOrder;

                    //Because if A and B both have 5 as they're sortorders...
                    if (prevsortorder == thissortorder_old)
                    {
                        // Equal values would swap to no change. With both at 5, this unit keeps 5
                        // and prev becomes 6, so the two now differ.
                        thissortorder_old = thissortorder_old + 1;
                    }

                    fertilizerRateUnit.SortOrder = prevsortorder;
                    prev.SortOrder = thissortorder_old;

                    // The values are swapped on the passed-in object, not on its copy in the list,
                    // and both rows are then saved.
                    fertilizerRateUnit.Save();
                    prev.Save();

                    toreturn = true;
                    break;
                }
                prev = frtemp;
            }


            return toreturn;

        }

        /// <summary>
        /// Returns false when the unit is last in the list or is not found in it.
        /// </summary>
        public static bool MoveDown(this FertilizerRateUnit fertilizerRateUnit)
        {
            bool toreturn = false;

            List<FertilizerRateUnit> orderedlist = Common.FertilizerRateUnits(fertilizerRateUnit.DBInfo);

            bool found = false;
            foreach (FertilizerRateUnit frtemp in orderedlist)
            {
                // found is set on the matching item, so the swap happens on the next item. If the
                // unit is last, the loop ends with no change.
                if (found)
                {
                    long thissortorder = frtemp.SortOrder;
                    long thissortorder_old = fertilizerRateUnit.SortOrder;

                    //Because if A and B both have 5 as they're sortorders...
                    if (thissortorder == thissortorder_old)
                    {
                        // With both at 5, the next unit gets 5 and this unit becomes 6. With this
                        // unit at 3 and the next at 7, they become 7 and 3.
                        thissortorder = thissortorder + 1;
                    }

                    frtemp.SortOrder = thissortorder_old;
                    fertilizerRateUnit.SortOrder = thissortorder;

                    frtemp.Save();
                    fertilizerRateUnit.Save();

                    toreturn = true;
                    break;
                }

                if (frtemp.FertilizerRateUnitID == fertilizerRateUnit.FertilizerRateUnitID)
                {
                    found = true;
                }
            }

            return toreturn;

        }
    }


    #region Sync


    /// <summary>
    /// The outgoing side is registered under the table name, mirroring the fertility plan sync.
    /// </summary>
    [Attribute_SyncObjectName_Revision("fertilizerrateunits")] //locally we use the table name
    public class FertilizerRateUnit_Sync : IObj_Sync
    {
        public FertilizerRateUnit_Sync()
        {
            ObjectName = "fertilizerrateunit";
            ObjectNamePlural = "fertilizerrateunits";
            LatestVersion = 2; //starts at 0
        }


        /// <summary>
        /// Load clears the ID when the row is missing, so it is set back to revision.RowID to keep
        /// the payload tied to the revision's row.
        /// </summary>
        protected override Object GetSyncObject(Revision revision)
        {
            FertilizerRateUnit fertilizerrateunit = new FertilizerRateUnit(revision.DBInfo, revision.RowID);
            fertilizerrateunit.FertilizerRateUnitID = revision.RowID;


            return ToSyncObject(fertilizerrateunit, revision);

        }

        /// <summary>
        /// Always builds the V2 shape. A deleted row or revision yields only the ID, and an
        /// exception yields null.
        /// </summary>
        public Object ToSyncObject(FertilizerRateUnit fertilizerrateunit, Revision revision)
        {
            //create a copy of the object we want to exist on the server
            object toreturn = null;
            try
            {

                Obj_FertilizerRateUnit_V2 toreturn_human = new Obj_FertilizerRateUnit_V2();

                toreturn_human.FertilizerRateUnitID = fertilizerrateunit.FertilizerRateUnitID;

                //only if it hasn't been marked deleted do we bother populating the made-up object. It'll save you a world of headaches.
                if (fertilizerrateunit.Deleted == false && revision.Deleted == false)
                {
                    // These fields are copied only when both the row and the revision are live.
                    toreturn_human.UnitOf = fertilizerrateunit.UnitOf;
                    toreturn_human.UnitPer = fertilizerrateunit.UnitPer;
                    toreturn_human.Unit = fertilizerrateunit.Unit;
                    toreturn_human.SortOrder = fertilizerrateunit.SortOrder;
                    toreturn_human.MeasurementSystem = fertilizerrateunit.MeasurementSystem;

                }

                toreturn = toreturn_human;
            }

            catch { }

            // Null here means the try block threw, and the empty catch discarded the exception.
            return toreturn;
        }
    }

    /// <summary>
    /// Handles received fertilizer rate units, dispatching to a handler by payload version.
    /// </summary>
    [Attribute_SyncObjectName_Received("fertilizerrateunit")]
    [SRDISingleton]
    internal class Obj_FertilizerRateUnit_Factory : IObj_Factory
    {
        Obj_FertilizerRateUnit_V1_Factory obj_FertilizerRateUnit_V1_Factory;
        Obj_FertilizerRateUnit_V2_Factory obj_FertilizerRateUnit_V2_Factory;


        public Obj_FertilizerRateUnit_Factory(Obj_FertilizerRateUnit_V1_Factory obj_FertilizerRateUnit_V1_Factory, Obj_FertilizerRateUnit_V2_Factory obj_FertilizerRateUnit_V2_Factory)
        {

            this.obj_FertilizerRateUnit_V1_Factory = obj_FertilizerRateUnit_V1_Factory;
            this.obj_FertilizerRateUnit_V2_Factory = obj_FertilizerRateUnit_V2_Factory;

        }

        /// <summary>
        /// Version 1 goes to the V1 handler; every other ObjectVersion goes to the V2 handler.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            if (revision.ObjectVersion == 1)
            {
                return obj_FertilizerRateUnit_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }

            return obj_FertilizerRateUnit_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }



    [SRDISingleton()]
    internal class Obj_FertilizerRateUnit_V1_Factory
    {


        /// <summary>
        /// Direct-save path for V1 payloads. Nothing is caught here, so deserialization or save
        /// exceptions propagate to the caller.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            Obj_FertilizerRateUnit_V1 ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilizerRateUnit_V1>(revision.ObjectData);


            // The stored row is loaded first. Since MeasurementSystem is not copied from V1 data,
            // it keeps the stored value, or is empty for a unit not yet in the table.
            FertilizerRateUnit fertilizerrateunit = new FertilizerRateUnit(revision.DBInfo, ObjData.FertilizerRateUnitID);

            fertilizerrateunit.FertilizerRateUnitID = ObjData.FertilizerRateUnitID;
            fertilizerrateunit.UnitOf = ObjData.UnitOf;
            fertilizerrateunit.UnitPer = ObjData.UnitPer;
            fertilizerrateunit.Unit = ObjData.Unit;
            fertilizerrateunit.SortOrder = ObjData.SortOrder;

            fertilizerrateunit.Deleted = revision.Deleted;

            Revision databaserevision = revision.ToDatabaseRevision(ObjData.FertilizerRateUnitID, fertilizerrateunit);

            // Saves without recording a new revision, because Save(Revision) calls
            // SaveObject(false).
            fertilizerrateunit.Save(databaserevision);


            return processRevisionResult;
        }

        /// <summary>
        /// Fast path for V1 payloads. It builds a fresh FastUpdate row, so MeasurementSystem stays
        /// an empty string and SortOrder comes from the payload.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {

            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();

            Obj_FertilizerRateUnit_V1 ObjData = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_FertilizerRateUnit_V1>(revision.ObjectData);


            FertilizerRateUnit_FastUpdate fertilizerrateunit = new FertilizerRateUnit_FastUpdate();

            fertilizerrateunit.FertilizerRateUnitID = ObjData.FertilizerRateUnitID;
            fertilizerrateunit.UnitOf = ObjData.UnitOf;
            fertilizerrateunit.UnitPer = ObjData.UnitPer;
            fertilizerrateunit.Unit = ObjData.Unit;
            fertilizerrateunit.SortOrder = ObjData.SortOrder;

            fertilizerrateunit.Deleted = revision.Deleted;

            // Keyed by the row ID and the FastUpdate object's table name.
            Revision_FastUpdate databaserevision = revision.ToDatabaseRevisionFast(ObjData.FertilizerRateUnitID, fertilizerrateunit.TableName);

            // The row is appended before its revision; an exception before this point propagates
            // and adds neither.
            FastUpdates.Add(fertilizerrateunit);
            FastUpdates.Add(databaserevision);


            return processRevisionResult;
        }



    }







    #endregion



    #endregion


}
