/*
 * Maps one row of the fertilityplanblends table onto an object that loads, saves and soft-deletes
 * itself through SQLite. The row links a fertility plan to a blend and a fertilizer, with a sort
 * order and an application period. Load reads a row by id and copies it in through
 * LoadFromDataRow, and a miss or an empty id resets every field through ClearObject. Save checks
 * whether the id is already stored and then routes to UpdateSaved or InsertNew, each of which can
 * record a revision first and raises a change event on DBInfo.CREventSource afterwards. Every
 * database step runs inside a lock on the DatabaseLocker type and opens its own connection from
 * DBInfo.ConnectionString.
 */
namespace CropRecordsClientDB
{
    using System;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL.Models;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;


    public class FertilityPlanBlend : BaseRow, IFertilityPlanBlend, IFertilityPlanBlendProperties
    {
        /// <summary>
        /// Gives the BaseRow base type the row id. It stays Guid.Empty until a load succeeds, an id
        /// is assigned, or the first save generates one.
        /// </summary>
        public override Guid RowID()
        {
            return _FertilityPlanBlendID;
        }

        Guid _FertilityPlanBlendID = Guid.Empty;
        public Guid FertilityPlanBlendID
        {
            get
            {
                return _FertilityPlanBlendID;
            }
            set
            {
                _FertilityPlanBlendID = value;
            }
        }

        Guid _BlendID = System.Guid.Empty;
        public Guid BlendID
        {
            get
            {
                return _BlendID;
            }
            set
            {
                _BlendID = value;
            }
        }

        Guid _FertilizerID = System.Guid.Empty;
        public Guid FertilizerID
        {
            get
            {
                return _FertilizerID;
            }
            set
            {
                _FertilizerID = value;
            }
        }

        /// <summary>
        /// Each read builds a new Blend from DBInfo and the current _BlendID, so two reads give two
        /// separate objects. It is hidden from the debugger so that inspecting the row does not
        /// build them. Assigning null is ignored and keeps the current id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Blend Blend
        {
            get
            {
                return new Blend(DBInfo, _BlendID);
            }
            set
            {
                if (value != null)
                {
                    _BlendID = value.BlendID;
                }
            }
        }

        /// <summary>
        /// Works the same as Blend but is typed as the interface. Both properties write the same
        /// _BlendID, so setting either one changes what the other returns.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IBlend IBlend
        {
            get
            {
                return new Blend(DBInfo, _BlendID);
            }
            set
            { 
                if (value != null)
                {
                    _BlendID = value.BlendID;
                }
            }
        }

        /// <summary>
        /// Each read builds a new Fertilizer from DBInfo and the stored _FertilizerID. A null
        /// assignment is ignored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Fertilizer Fertilizer
        {
            get
            {
                return new Fertilizer(DBInfo, _FertilizerID);
            }
            set
            {
                if (value != null)
                {
                    _FertilizerID = value.FertilizerID;
                }
            }
        }

        /// <summary>
        /// Shares _FertilizerID with the Fertilizer property, so a set through either one is seen
        /// by both.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IFertilizer IFertilizer
        {
            get
            {
                return new Fertilizer(DBInfo, _FertilizerID);
            }
            set
            {
                if (value != null)
                {
                    _FertilizerID = value.FertilizerID;
                }
            }
        }

        Guid _FertilityPlanID = Guid.Empty;
        public Guid FertilityPlanID
        {
            get
            {
                return _FertilityPlanID;
            }
            set
            {
                _FertilityPlanID = value;
            }
        }

        /// <summary>
        /// Defaults to the current UTC tick count (100-nanosecond units), so rows created later
        /// sort after earlier ones unless a value is assigned. ClearObject resets it the same way.
        /// </summary>
        long _SortOrder = System.DateTime.UtcNow.Ticks;
        public long SortOrder
        {
            get
            {
                return _SortOrder;
            }
            set
            {
                _SortOrder = value;
            }
        }

        string _ApplicationPeriod = "";
        public string ApplicationPeriod
        {
            get
            {
                return _ApplicationPeriod;
            }
            set
            {
                _ApplicationPeriod = value;
            }
        }

        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Builds an empty row that is not yet stored. Save stores it and generates an id if none
        /// was set.
        /// </summary>
        public FertilityPlanBlend(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the given id at once. If the id is unknown or Guid.Empty, the object ends up
        /// cleared, with ExistsInDatabase false.
        /// </summary>
        public FertilityPlanBlend(DBInfo dbinfo, Guid FertilityPlanBlendID)
        {
            init();
            DBInfo = dbinfo;
            Load(FertilityPlanBlendID);
        }

        /// <summary>
        /// Sets the table and object names kept by BaseRow. Both constructors call this before
        /// anything else.
        /// </summary>
        void init()
        {
            TableName = "fertilityplanblends";
            ObjectName = "fertilityplanblend";
        }

        /// <summary>
        /// Re-reads the row by its current id. After a failed load that id is Guid.Empty, so a
        /// second Reload returns false without querying.
        /// </summary>
        public bool Reload()
        {
            return Load(_FertilityPlanBlendID);
        }
        
        /// <summary>
        /// The id is stored before the query, but a failed load clears it again. For example, Load
        /// of an unknown id leaves FertilityPlanBlendID as Guid.Empty. Guid.Empty itself skips the
        /// query and returns false.
        /// </summary>
        public bool Load(Guid FertilityPlanBlendIDToLoad)
        {
            FertilityPlanBlendID = FertilityPlanBlendIDToLoad;

            bool returnValue = false;

            if (FertilityPlanBlendIDToLoad != System.Guid.Empty)
            {
                // Serialises this access with every other block that locks on the same
                // DatabaseLocker type.
                lock (typeof(DatabaseLocker))
                {
                    string selectCommand = "SELECT * FROM fertilityplanblends WHERE fertilityplanblendid=@fertilityplanblendid";

                    using (var db = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        db.Open();
                        using (var command = new SQLiteCommand(selectCommand, db))
                        {
                            command.Parameters.AddWithValue("@fertilityplanblendid", FertilityPlanBlendIDToLoad);
                            using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(command, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                sda.Fill(dt);

                                if (dt != null)
                                {
                                    if (dt.Rows.Count > 0)
                                    {
                                        // Only the first matching row is read.
                                        DataRow dr_ = dt.Rows[0];

                                        returnValue = LoadFromDataRow(dr_);
                                        ExistsInDatabase = true;
                                    }
                                }
                            }
                        }
                        db.Close();
                    }
                }
            }
            if (!returnValue)
            {
                // After a failed load, ExistsInDatabase ends up false because ClearObject sets it.
                ClearObject();
            }
            return returnValue;
        }

        /// <summary>
        /// Copies a row's columns straight into the backing fields, bypassing the property setters.
        /// The casts unbox directly, so a NULL or differently typed column throws
        /// InvalidCastException. Otherwise the method returns true. The deleted column is an
        /// integer flag: 0 gives Deleted false, and any other value, such as 1, gives true.
        /// </summary>
        public bool LoadFromDataRow(DataRow dr1)
        {
            _FertilityPlanBlendID = (System.Guid)dr1["fertilityplanblendid"];

            _BlendID = (System.Guid)dr1["blendid"];
            _FertilizerID = (System.Guid)dr1["fertilizerid"];
            _FertilityPlanID = (System.Guid)dr1["fertilityplanid"];
            _SortOrder = (long)dr1["sortorder"];
            long deleted_ = (long)dr1["deleted"];
            Deleted = deleted_ != 0;
            _ApplicationPeriod = dr1["applicationperiod"].ToString();

            bool returnValue = true;
            ExistsInDatabase = true;
            return returnValue;
        }

        /// <summary>
        /// Resets every field to the values of a new object, including a fresh SortOrder tick
        /// count, and marks it as not stored.
        /// </summary>
        void ClearObject()
        {
            _FertilityPlanBlendID = System.Guid.Empty;
            _BlendID = System.Guid.Empty;
            _FertilizerID = System.Guid.Empty;
            _FertilityPlanID = System.Guid.Empty;
            _SortOrder = System.DateTime.UtcNow.Ticks;
            _ApplicationPeriod = "";

            Deleted = false;
            ExistsInDatabase = false;
        }

        /// <summary>
        /// Saves without creating a revision: SaveObject(false) skips NewRevision in both the
        /// update and the insert path.
        /// </summary>
        public bool Save(Revision revision)
        {
            // This call is used by the Database Sync System. The Revisions are added before this call is made.
            return SaveObject(false);
        }

        /// <summary>
        /// Records a new revision through NewRevision before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Generates an id for an object that was never saved, checks with a SELECT whether that id
        /// already has a row, and then updates or inserts. Errors from the check are logged and
        /// rethrown to the caller. UpdateSaved and InsertNew catch their own errors and return
        /// false instead.
        /// </summary>
        bool SaveObject(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (_FertilityPlanBlendID == System.Guid.Empty)
                {
                    _FertilityPlanBlendID = System.Guid.NewGuid();
                }
                // if the fertilityplanblendid is saved in the database, then update else insert.
                bool alreadySaved = false;

                lock (typeof(DatabaseLocker))
                {
                    string queryCommand = "Select fertilityplanblendid From fertilityplanblends WHERE fertilityplanblendid=@fertilityplanblendid";

                    using (var db = new SQLiteConnection(DBInfo.ConnectionString))
                    using (var command = new SQLiteCommand(queryCommand, db))
                    {
                        db.Open();
                        command.Parameters.AddWithValue("@fertilityplanblendid", _FertilityPlanBlendID);
                        using (SRSQLiteDataAdapter sda = new SRSQLiteDataAdapter(command, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);

                            if (dt != null)
                            {
                                if (dt.Rows.Count > 0)
                                {
                                    // Only the presence of a row matters here; its contents are
                                    // not read.
                                    alreadySaved = true;
                                }
                            }
                        }
                        db.Close();
                    }
                }

                if (alreadySaved == true)
                {
                    returnValue = UpdateSaved(AddRevision);
                }
                else
                {
                    returnValue = InsertNew(AddRevision);
                }
            }
            catch (Exception exc)
            {
                logger.Error("Blend SaveObject Failed: " + exc.ToString());
                returnValue = false;
                throw;
            }

            return returnValue;
        }

        /// <summary>
        /// Writes every column except the id, matched on fertilityplanblendid. The revision is
        /// recorded before the write. The Update event is raised only after ExecuteNonQuery
        /// returns, and it is raised while the lock is still held.
        /// </summary>
        bool UpdateSaved(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (AddRevision == true)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    string queryCommand = "UPDATE fertilityplanblends SET blendid=@blendid,fertilizerid=@fertilizerid,fertilityplanid=@fertilityplanid,applicationperiod=@applicationperiod,sortorder=@sortorder,deleted=@deleted ";
                    queryCommand += " WHERE fertilityplanblendid=@fertilityplanblendid;";

                    using (var db = new SQLiteConnection(DBInfo.ConnectionString))
                    using (var command = new SQLiteCommand(queryCommand, db))
                    {
                        db.Open();
                        command.Parameters.AddWithValue("@blendid", _BlendID);
                        command.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
                        command.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                        command.Parameters.AddWithValue("@applicationperiod", _ApplicationPeriod);
                        command.Parameters.AddWithValue("@sortorder", _SortOrder);
                        // The flag is stored as an integer, true as 1 and false as 0, which
                        // matches how LoadFromDataRow reads it back.
                        long deleted_ = Deleted == true ? 1 : 0;
                        command.Parameters.AddWithValue("@deleted", deleted_);

                        command.Parameters.AddWithValue("@fertilityplanblendid", _FertilityPlanBlendID);

                        command.ExecuteNonQuery();
                        returnValue = true;
                        db.Close();
                    }
                    ExistsInDatabase = true;
                    // Listeners receive the row id together with its plan, blend and fertilizer
                    // ids.
                    if (DBInfo.CREventSource != null)
                    {
                        DBInfo.CREventSource.FertilityPlanBlend_Changed(_FertilityPlanBlendID, _FertilityPlanID, BlendID, FertilizerID, CREventTypeVerb.Update);
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error("FertilityPlanBlend UpdateSaved Failed: " + exc.ToString());
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Inserts all seven columns, using the id that SaveObject assigned. Unlike UpdateSaved, it
        /// raises the Create event after the lock is released. Any exception from the database is
        /// logged and becomes a false return.
        /// </summary>
        bool InsertNew(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (AddRevision == true)
                {
                    NewRevision();
                }

                lock (typeof(DatabaseLocker))
                {
                    string queryCommand = "INSERT INTO fertilityplanblends (fertilityplanblendid,deleted,blendid,fertilizerid,fertilityplanid,applicationperiod,sortorder) ";
                    queryCommand += " VALUES (@fertilityplanblendid,@deleted,@blendid,@fertilizerid,@fertilityplanid,@applicationperiod,@sortorder);";

                    using (var db = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        db.Open();
                        using (var command = new SQLiteCommand(queryCommand, db))
                        {

                            command.Parameters.AddWithValue("@fertilityplanblendid", _FertilityPlanBlendID);
                            long deleted_ = Deleted == true ? 1 : 0;
                            command.Parameters.AddWithValue("@deleted", deleted_);
                            command.Parameters.AddWithValue("@blendid", _BlendID);
                            command.Parameters.AddWithValue("@fertilizerid", _FertilizerID);
                            command.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                            command.Parameters.AddWithValue("@applicationperiod", _ApplicationPeriod);
                            command.Parameters.AddWithValue("@sortorder", _SortOrder);
                            command.ExecuteNonQuery();
                        }
                        db.Close();
                    }
                    ExistsInDatabase = true;
                }
                returnValue = true;

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilityPlanBlend_Changed(_FertilityPlanBlendID, _FertilityPlanID, BlendID, FertilizerID, CREventTypeVerb.Create);
                }
            }
            catch (Exception exc)
            {
                logger.Error("FertilityPlanBlend InsertNew Failed:" + exc.ToString());
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Marks the row deleted instead of removing it. The ids are copied first because
        /// ClearObject wipes the fields before the Destroy event is raised, and the event needs the
        /// original values. Afterwards the object holds default values, with Deleted true and
        /// ExistsInDatabase false.
        /// </summary>
        public bool Delete(bool AddRevision)
        {
            bool returnValue = false;
            try
            {
                if (AddRevision == true)
                {
                    // Runs while the fields still hold this row's values, before ClearObject
                    // resets them.
                    NewDeletedRevision();
                }

                Guid tmpFertilityPlanBlendID = _FertilityPlanBlendID;
                Guid tmpFertilityPlanID = _FertilityPlanID;
                Guid tmpBlendID = _BlendID;
                Guid tmpFertilizerID = _FertilizerID;

                lock (typeof(DatabaseLocker))
                {
                    // Only the deleted flag changes and the other columns keep their values, so a
                    // later Load of this id still finds the row, with Deleted true.
                    string queryCommand = "Update fertilityplanblends set deleted=1 WHERE fertilityplanblendid=@fertilityplanblendid";

                    using (var db = new SQLiteConnection(DBInfo.ConnectionString))
                    using (var command = new SQLiteCommand(queryCommand, db))
                    {
                        db.Open();
                        command.Parameters.AddWithValue("@fertilityplanblendid", _FertilityPlanBlendID);
                        command.ExecuteNonQuery();
                        ClearObject();
                        db.Close();
                    }
                }

                // Set after ClearObject, which resets Deleted to false.
                Deleted = true;
                returnValue = true;
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilityPlanBlend_Changed(tmpFertilityPlanBlendID, tmpFertilityPlanID, tmpBlendID, tmpFertilizerID, CREventTypeVerb.Destroy);
                }
            }
            catch (Exception exc)
            {
                logger.Error("Blend Delete Failed: " + exc.ToString());
                returnValue = false;
            }

            return returnValue;
        }
    }
}
