/*
 * Maps one row of the fertilityplancropplantings table to an object that loads and saves itself
 * through SQLite; the row links a fertility plan to a crop planting by ID and holds a sort order
 * and a soft-delete flag. Load reads the row by ID and fills the fields through LoadFromDataRow,
 * or resets everything through ClearObject when no row matches. Save first checks whether the ID
 * is already stored, then runs an UPDATE or an INSERT. Delete only sets the deleted column to 1.
 * Every database step runs inside a lock on the DatabaseLocker type with its own short-lived
 * connection, and successful writes notify DBInfo.CREventSource when one is set.
 */
using CropRecordsPCL.Models;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CropRecordsClientDB
{
    public class FertilityPlanCropPlanting : BaseRow, IFertilityPlanCropPlanting, IFertilityPlanCropPlantingProperties
    {
        /// <summary>
        /// Reports the link row's own ID, which stays Guid.Empty for a new object until SaveObject
        /// assigns one.
        /// </summary>
        public override Guid RowID() { return _FertilityPlanCropPlantingID; }

        public Guid FertilityPlanCropPlantingID
        {
            get { return _FertilityPlanCropPlantingID; }
            set { _FertilityPlanCropPlantingID = value; }
        }

        public Guid CropPlantingID
        {
            get { return _CropPlantingID; }
            set { _CropPlantingID = value; }
        }

        /// <summary>
        /// Builds a new CropPlanting from DBInfo and the stored ID on every read, so nothing is
        /// cached and each access goes through the CropPlanting constructor. Assigning null is
        /// ignored and leaves CropPlantingID unchanged.
        /// </summary>
        public CropPlanting CropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, _CropPlantingID);
            }
            set
            {
                if (value != null)
                {
                    _CropPlantingID = value.CropPlantingID;
                }
            }
        }

        /// <summary>
        /// Interface-typed twin of CropPlanting with the same behaviour; only the ID is taken from
        /// the assigned value.
        /// </summary>
        public ICropPlanting ICropPlanting
        {
            get
            {
                return new CropPlanting(DBInfo, _CropPlantingID);
            }
            set
            {
                if (value != null) { _CropPlantingID = value.CropPlantingID; }
            }
        }

        public Guid FertilityPlanID
        {
            get { return _FertilityPlanID; }
            set { _FertilityPlanID = value; }
        }

        /// <summary>
        /// Like CropPlanting, a new FertilityPlan is built on every read, and assigning null leaves
        /// FertilityPlanID as it was.
        /// </summary>
        public FertilityPlan FertilityPlan
        {
            get
            {
                return new FertilityPlan(DBInfo, _FertilityPlanID);
            }
            set
            {
                if (value != null)
                {
                    _FertilityPlanID = value.FertilityPlanID;
                }
            }
        }

        public IFertilityPlan IFertilityPlan
        {
            get
            {
                return new FertilityPlan(DBInfo, _FertilityPlanID);
            }
            set
            {
                if (value != null) { _FertilityPlanID = value.FertilityPlanID; }
            }
        }

        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        private Guid _FertilityPlanCropPlantingID = Guid.Empty;
        private Guid _CropPlantingID = Guid.Empty;
        private Guid _FertilityPlanID = Guid.Empty;

        /// <summary>
        /// New objects default to the current UTC tick count, so rows created later sort after
        /// earlier ones unless SortOrder is set explicitly. ClearObject restores this default with
        /// a fresh tick value.
        /// </summary>
        private long _SortOrder = DateTime.UtcNow.Ticks;

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Creates an unsaved object with empty IDs; the first Save generates its ID and inserts
        /// the row.
        /// </summary>
        public FertilityPlanCropPlanting(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }

        /// <summary>
        /// Loads the given row at once. If the ID is Guid.Empty or matches no row, the object ends
        /// up cleared with ExistsInDatabase false rather than throwing.
        /// </summary>
        public FertilityPlanCropPlanting(DBInfo dbinfo, Guid FertilityPlanCropPlantingID)
        {
            init();
            this.DBInfo = dbinfo;

            Load(FertilityPlanCropPlantingID);
        }

        /// <summary>
        /// Both constructors call this first, so TableName and ObjectName on BaseRow are set before
        /// any load or revision work.
        /// </summary>
        private void init()
        {
            this.TableName = "fertilityplancropplantings";
            this.ObjectName = "fertilityplancropplanting";
        }

        /// <summary>
        /// Reloads by the current ID. After a failed Load that ID has already been cleared to
        /// Guid.Empty, so a second Reload returns false without querying.
        /// </summary>
        public Boolean Reload()
        {
            return Load(this.FertilityPlanCropPlantingID);
        }

        /// <summary>
        /// Assigns the requested ID first, but ClearObject wipes it again when the ID is empty or
        /// no row is found, so callers must check the returned flag or ExistsInDatabase. A matching
        /// row is loaded whatever its deleted flag, and that flag is copied into Deleted.
        /// </summary>
        public Boolean Load(Guid FertilityPlanCropPlantingIDToLoad)
        {
            FertilityPlanCropPlantingID = FertilityPlanCropPlantingIDToLoad;
            bool retVal = false;
            if (FertilityPlanCropPlantingIDToLoad != Guid.Empty)
            {
                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    string SQLQueryText = "SELECT * FROM fertilityplancropplantings WHERE fertilityplancropplantingid=@fertilityplancropplantingid";
                    using (System.Data.SQLite.SQLiteConnection sqlCon = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        sqlCon.Open();
                        using (System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand(SQLQueryText, sqlCon))
                        {
                            myCommand.Parameters.AddWithValue("@fertilityplancropplantingid", FertilityPlanCropPlantingIDToLoad);
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(myCommand, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Only the first row is read; the query selects by ID, so at
                                    // most one row is expected.
                                    DataRow dr1 = dt.Rows[0];
                                    LoadFromDataRow(dr1);
                                    retVal = true;
                                }
                            }
                        }
                        sqlCon.Close();
                    }
                }
            }

            if (retVal == false)
            {
                ClearObject();
            }

            return retVal;
        }

        /// <summary>
        /// The direct casts require the columns to come back as Guid and Int64 values; a DBNull or
        /// any other stored type throws InvalidCastException. Any non-zero deleted value counts as
        /// true, e.g. 1 or 2 both give Deleted true.
        /// </summary>
        public void LoadFromDataRow(DataRow dr1)
        {
            _FertilityPlanCropPlantingID = (Guid)dr1["fertilityplancropplantingid"];
            _CropPlantingID = (Guid)dr1["cropplantingid"];
            _FertilityPlanID = (Guid)dr1["fertilityplanid"];
            _SortOrder = (long)dr1["sortorder"];
            Int64 del = (Int64)dr1["deleted"];
            this.Deleted = del == 0 ? false : true;
            this.ExistsInDatabase = true;
        }

        /// <summary>
        /// Resets the object to the same state as a freshly constructed one, including a new
        /// SortOrder tick value.
        /// </summary>
        private void ClearObject()
        {
            _FertilityPlanCropPlantingID = Guid.Empty;
            _CropPlantingID = Guid.Empty;
            _FertilityPlanID = Guid.Empty;
            _SortOrder = DateTime.UtcNow.Ticks;
            this.Deleted = false;
            this.ExistsInDatabase = false;
        }

        /// <summary>
        /// Passes false, so this overload writes the row without calling NewRevision; the
        /// parameterless Save creates a revision.
        /// </summary>
        public Boolean Save(Revision revision)
        {
            bool retVal = SaveObject(false);
            return retVal;
        }

        public Boolean Save()
        {
            bool retVal = SaveObject(true);
            return retVal;
        }

        /// <summary>
        /// Reuses the existing ID or creates one, then runs a SELECT to choose between UpdateSaved
        /// and InsertNew. The lookup ignores the deleted flag, so a soft-deleted row with this ID
        /// is updated in place rather than inserted a second time. Exceptions from the lookup are
        /// logged and rethrown. UpdateSaved and InsertNew catch their own errors and return false
        /// instead.
        /// </summary>
        private Boolean SaveObject(bool AddRevision)
        {
            bool retVal = false;
            try
            {
                if (_FertilityPlanCropPlantingID == Guid.Empty)
                {
                    _FertilityPlanCropPlantingID = Guid.NewGuid();
                }

                Boolean UpdateRecord = false;

                // The lock is released after this lookup and taken again inside UpdateSaved or
                // InsertNew for the write itself.
                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    string SQLQueryText = "Select fertilityplancropplantingid From fertilityplancropplantings WHERE fertilityplancropplantingid=@fertilityplancropplantingid";
                    using (System.Data.SQLite.SQLiteConnection con2 = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand(SQLQueryText, con2))
                        {
                            con2.Open();
                            myCommand.Parameters.AddWithValue("@fertilityplancropplantingid", _FertilityPlanCropPlantingID);
                            using (CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(myCommand, this.TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    UpdateRecord = true;
                                }
                            }
                        }
                        con2.Close();
                    }
                }

                if (UpdateRecord == true)
                {
                    retVal = UpdateSaved(AddRevision);
                }
                else
                {
                    retVal = InsertNew(AddRevision);
                }
            }
            catch (Exception ext)
            {
                logger.Error("FertilityPlanCropPlanting SaveObject Failed: " + ext.ToString());
                retVal = false;
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// Writes every column except the ID, keyed by the ID. The revision is created before the
        /// write. The Update event is raised only after the write succeeds, and only when
        /// DBInfo.CREventSource is set.
        /// </summary>
        private bool UpdateSaved(bool addRevision)
        {
            bool retVal = false;
            try
            {
                if (addRevision)
                {
                    NewRevision();
                }

                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    string SQLQueryText = "UPDATE fertilityplancropplantings SET cropplantingid=@cropplantingid,fertilityplanid=@fertilityplanid,sortorder=@sortorder,deleted=@deleted " +
                                            " WHERE fertilityplancropplantingid=@fertilityplancropplantingid;";

                    using (System.Data.SQLite.SQLiteConnection con1 = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con1.Open();
                        using (System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand(SQLQueryText, con1))
                        {
                            myCommand.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            myCommand.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                            myCommand.Parameters.AddWithValue("@sortorder", _SortOrder);

                            // Deleted is stored as the integer 0 or 1, which LoadFromDataRow reads
                            // back.
                            Int64 del = this.Deleted == false ? 0 : 1;
                            myCommand.Parameters.AddWithValue("@deleted", del);

                            myCommand.Parameters.AddWithValue("@fertilityplancropplantingid", _FertilityPlanCropPlantingID);

                            myCommand.ExecuteNonQuery();
                        }
                        con1.Close();
                    }
                    this.ExistsInDatabase = true;
                }
                retVal = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilityPlanCropPlanting_Changed(_FertilityPlanCropPlantingID, _FertilityPlanID, _CropPlantingID, CREventTypeVerb.Update);
                }
            }
            catch (Exception ext)
            {
                logger.Error("FertilityPlanCropPlanting UpdateSaved Failed: " + ext.ToString());
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Follows the same flow as UpdateSaved, but inserts all five columns and raises a Create
        /// event. Any SQLite error is caught, logged and returned as false, and ExistsInDatabase is
        /// left as it was.
        /// </summary>
        private bool InsertNew(bool AddRevision)
        {
            bool retVal = false;
            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }

                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    string SQLQueryText = "INSERT INTO fertilityplancropplantings (fertilityplancropplantingid,deleted,cropplantingid,fertilityplanid,sortorder) VALUES " +
                        "(@fertilityplancropplantingid,@deleted,@cropplantingid,@fertilityplanid,@sortorder);";

                    using (System.Data.SQLite.SQLiteConnection con1 = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con1.Open();
                        using (System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand(SQLQueryText, con1))
                        {
                            myCommand.Parameters.AddWithValue("@cropplantingid", _CropPlantingID);
                            myCommand.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                            myCommand.Parameters.AddWithValue("@sortorder", _SortOrder);

                            Int64 del = this.Deleted == true ? 1 : 0;
                            myCommand.Parameters.AddWithValue("@deleted", del);

                            myCommand.Parameters.AddWithValue("@fertilityplancropplantingid", _FertilityPlanCropPlantingID);
                            myCommand.ExecuteNonQuery();
                        }
                        con1.Close();
                    }

                    this.ExistsInDatabase = true;
                }
                retVal = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilityPlanCropPlanting_Changed(_FertilityPlanCropPlantingID, _FertilityPlanID, _CropPlantingID, CREventTypeVerb.Create);
                }
            }
            catch (Exception ext)
            {
                
                logger.Error("FertilityPlanCropPlanting InsertNew Failed:" + ext.ToString());
                retVal = false;
            }
            return retVal;
        }

        public Boolean Delete()
        {
            // Always add a revision when you delete
            return Delete(true);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with deleted set to 1. The object itself is
        /// cleared afterwards, so its IDs read as Guid.Empty after a successful call.
        /// </summary>
        public Boolean Delete(bool AddRevision)
        {
            bool retVal = false;
            try
            {
                if (AddRevision)
                {
                    NewDeletedRevision();
                }

                // The IDs are copied into locals before ClearObject empties the fields, so the
                // Destroy event can still report which link row, plan and planting were removed.
                Guid uid = _FertilityPlanCropPlantingID;
                Guid _FertilityPlanID = this._FertilityPlanID;
                Guid _CropPlantingID = this._CropPlantingID;

                lock (typeof(CropRecordsClientDB.DatabaseLocker))
                {
                    string SQLQueryText = "Update fertilityplancropplantings set deleted=1 WHERE fertilityplancropplantingid=@fertilityplancropplantingid";

                    using (System.Data.SQLite.SQLiteConnection sqlCon = new System.Data.SQLite.SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (System.Data.SQLite.SQLiteCommand myCommand = new System.Data.SQLite.SQLiteCommand(SQLQueryText, sqlCon))
                        {
                            sqlCon.Open();
                            myCommand.Parameters.AddWithValue("@fertilityplancropplantingid", _FertilityPlanCropPlantingID);
                            myCommand.ExecuteNonQuery();
                            ClearObject();
                        }
                        sqlCon.Close();
                    }
                }
                // Set after ClearObject, because ClearObject resets Deleted to false.
                this.Deleted = true;

                retVal = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilityPlanCropPlanting_Changed(uid, _FertilityPlanID, _CropPlantingID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception ext)
            {
                logger.Error("CropPlanting Delete Failed: " + ext.ToString());
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Delegates the lookup to FertilityPlanCropPlanting_Manager and returns the results as the
        /// interface type in a new list.
        /// </summary>
        public List<IFertilityPlanCropPlantingBlend> IFertilityPlanCropPlantingBlends()
        {
            return FertilityPlanCropPlanting_Manager.FertilityPlanCropPlantingBlends(this).Cast<IFertilityPlanCropPlantingBlend>().ToList();
        }

    }
}
