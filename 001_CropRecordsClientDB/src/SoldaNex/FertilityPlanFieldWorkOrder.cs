/*
 * Maps one row of the fertilityplanfieldworkorders table onto an object that loads and writes
 * itself through SQLite. The row links a fertility plan to a field work order and carries a sort
 * position and a soft-delete flag. Constructing with an ID calls Load, which fills the fields from
 * the row; when no row is found, ClearObject resets the object, which empties the ID as well. Save
 * generates an ID if none is set, queries whether that ID exists, then calls UpdateSaved or
 * InsertNew; Delete only flags the row as deleted. Each database step opens its own connection
 * inside a lock on typeof(DatabaseLocker), so these calls are serialized against other code taking
 * that same lock.
 */
namespace SoldaNex
{
    using System;
    using System.Data;
    using System.Data.SQLite;
    using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

    public class FertilityPlanFieldWorkOrder : CropRecordsClientDB.BaseRow, CropRecordsPCL.Models.IFertilityPlanFieldWorkOrder
    {
        /**
         * Member data 
         */

        private Guid _FertilityPlanFieldWorkOrderID = Guid.Empty;

        private Guid _FieldWorkOrderID = Guid.Empty;
        private Guid _FertilityPlanID = Guid.Empty;
        /// <summary>
        /// Defaults to the current UTC time in ticks (100-nanosecond units), so objects created
        /// later sort after earlier ones; two objects made 1 ms apart differ by 10,000. ClearObject
        /// seeds it again the same way.
        /// </summary>
        private long _SortOrder = DateTime.UtcNow.Ticks;

        private NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary> 
        /// Provide sufficient values to uniquely identify a row.
        /// </summary>
        /// <returns></returns>
        public override System.Guid RowID()
        {
            // The row is identified by this single GUID, which stays Guid.Empty until Load finds a
            // row or SaveObject assigns one.
            return _FertilityPlanFieldWorkOrderID;
        }


        /**
         *  Public Access
         */

        /// <summary>
        /// Fertility plan field work order ID
        /// </summary>
        public Guid FertilityPlanFieldWorkOrderID
        {
            get { return _FertilityPlanFieldWorkOrderID; }
            set { _FertilityPlanFieldWorkOrderID = value; }
        }
        /// <summary>
        /// Link to field work order
        /// </summary>
        public Guid FieldWorkOrderID
        {
            get { return _FieldWorkOrderID; }
            set { _FieldWorkOrderID = value; }
        }


        /// <summary>
        /// Field work order
        /// </summary>
        public FieldWorkOrder FieldWorkOrder
        {
            // Each read constructs a new FieldWorkOrder from DBInfo and the current ID; nothing is
            // cached, so two reads return two separate instances.
            get { return new FieldWorkOrder(DBInfo, _FieldWorkOrderID); }
            set
            {
                // Assigning null is ignored and leaves the current link unchanged; only the ID of
                // a non-null value is kept.
                if (value != null)
                {
                    _FieldWorkOrderID = value.FieldWorkOrderID;
                }
            }
        }

        /// <summary>
        /// Link to fertility plan
        /// </summary>
        public Guid FertilityPlanID
        {
            get { return _FertilityPlanID; }
            set { _FertilityPlanID = value; }
        }

        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FertilityPlanFieldWorkOrder(DBInfo dbinfo)
        {
            // Perform object initialization.
            init();
            this.DBInfo = dbinfo;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="FertilityPlanFieldWorkOrderID"></param>
        public FertilityPlanFieldWorkOrder(DBInfo dbinfo, System.Guid FertilityPlanFieldWorkOrderID)
        {
            // Perform object initialization.
            init();
            // DBInfo has to be set before Load, because Load takes its connection string from it.
            this.DBInfo = dbinfo;

            Load(FertilityPlanFieldWorkOrderID);
        }


        /// <summary>
        /// Perform object initialization.
        /// </summary>
        private void init()
        {
            // TableName must match the table named in the SQL strings below, and ObjectName
            // matches the name the sync classes register for this object.
            TableName = "fertilityplanfieldworkorders";
            ObjectName = "fertilityplanfieldworkorder";
        }


        public bool Load(System.Guid FertilityPlanFieldWorkOrderIDToLoad)
        {
            // The requested ID is stored before the query, but if no row is found ClearObject
            // resets it to Guid.Empty; the factory and sync code assign it again after
            // constructing for that reason.
            FertilityPlanFieldWorkOrderID = FertilityPlanFieldWorkOrderIDToLoad;
            bool Found = false;

            // Guid.Empty skips the query entirely, falls through to ClearObject and returns false.
            if (FertilityPlanFieldWorkOrderIDToLoad != System.Guid.Empty)
            {
                lock (typeof(DatabaseLocker))
                {
                    string SQL = "SELECT * FROM fertilityplanfieldworkorders WHERE fertilityplanfieldworkorderid=@fertilityplanfieldworkorderid";

                    // Each call opens and closes its own connection, so no connection is held by
                    // the object between calls.
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand selectCommand = new SQLiteCommand(SQL, dbcon))
                        {
                            selectCommand.Parameters.AddWithValue("@fertilityplanfieldworkorderid", FertilityPlanFieldWorkOrderIDToLoad);

                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(selectCommand, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                // Only the first matching row is read; an empty result leaves
                                // Found false.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow rw = dt.Rows[0];

                                    // These casts require the adapter to return Guid for the ID
                                    // columns and Int64 for sortorder and deleted; DBNull or any
                                    // other type throws InvalidCastException, which Load does not
                                    // catch.
                                    _FieldWorkOrderID = (Guid)rw["fieldworkorderid"];
                                    _FertilityPlanID = (Guid)rw["fertilityplanid"];
                                    _SortOrder = (long)rw["sortorder"];
                                    // deleted is stored as an integer: any nonzero value reads as
                                    // deleted and 0 reads as live.
                                    long IsDeleted = (long)rw["deleted"];
                                    if (IsDeleted != 0)
                                    {
                                        Deleted = true;
                                    }
                                    else
                                    {
                                        Deleted = false;
                                    }
                                    Found = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }
            }

            if (Found == false)
            {
                ClearObject();
            }
            return Found;
        }

        /// <summary>
        /// Puts back the same defaults as a new object: Guid.Empty for every ID, a fresh tick value
        /// for SortOrder, not deleted and not in the database.
        /// </summary>
        private void ClearObject()
        {
            _FertilityPlanFieldWorkOrderID = Guid.Empty;
            _FieldWorkOrderID = Guid.Empty;
            _FertilityPlanID = Guid.Empty;
            _SortOrder = DateTime.UtcNow.Ticks;
            Deleted = false;
            ExistsInDatabase = false;
        }


        public bool Save(Revision revision)
        {
            // WARNING: This revision is ignored.
            return SaveObject(false);
        }

        /// <summary>
        /// Saving without an argument passes true, so UpdateSaved or InsertNew calls NewRevision
        /// before writing.
        /// </summary>
        public bool Save()
        {
            return SaveObject(true);
        }

        /// <summary>
        /// Writes the row in two locked phases: first an existence query by ID, then either
        /// UpdateSaved or InsertNew. Errors here are logged and rethrown. UpdateSaved and InsertNew
        /// catch their own errors and return false. A caller therefore sees an exception when the
        /// check fails and a false result when the write fails.
        /// </summary>
        private bool SaveObject(bool AddRevision)
        {
            bool Saved = false;

            try
            {
                // A new object gets its ID here, so after a first Save the
                // FertilityPlanFieldWorkOrderID property holds the generated GUID.
                if (_FertilityPlanFieldWorkOrderID == System.Guid.Empty)
                {
                    _FertilityPlanFieldWorkOrderID = Guid.NewGuid();
                }

                bool DoUpdate = false;
                lock (typeof(DatabaseLocker))
                {
                    // The existence check and the write below take the lock separately, each with
                    // its own connection.
                    string SQL = "Select fertilityplanfieldworkorderid From fertilityplanfieldworkorders WHERE fertilityplanfieldworkorderid=@fertilityplanfieldworkorderid";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand selectCommand = new SQLiteCommand(SQL, dbcon))
                        {
                            dbcon.Open();

                            selectCommand.Parameters.AddWithValue("@fertilityplanfieldworkorderid", _FertilityPlanFieldWorkOrderID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(selectCommand, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);

                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DoUpdate = true;
                                }
                            }
                        }
                        dbcon.Close();
                    }
                }

                if (DoUpdate)
                {
                    Saved = UpdateSaved(AddRevision);
                }
                else
                {
                    Saved = InsertNew(AddRevision);
                }
            }
            catch (Exception ex)
            {
                logger.Error("Field SaveObject Failed: " + ex.ToString());
                Saved = false;
                throw;
            }

            return Saved;
        }


        private bool UpdateSaved(bool AddRevision)
        {
            bool Saved = false;

            try
            {
                // NewRevision runs before the UPDATE; if the UPDATE then throws, nothing here
                // reverses that call and the method returns false.
                if (AddRevision == true)
                {
                    NewRevision();
                }

                lock (typeof(DatabaseLocker))
                {
                    // Every column except the ID is written, and the ID selects the row; an ID
                    // with no row updates nothing and the method still returns true.
                    string SQL = "UPDATE fertilityplanfieldworkorders SET fieldworkorderid=@fieldworkorderid,fertilityplanid=@fertilityplanid,sortorder=@sortorder,deleted=@deleted" +
                                 "  WHERE fertilityplanfieldworkorderid=@fertilityplanfieldworkorderid;";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, dbcon))
                        {
                            cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
                            cmd.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                            cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                            // The flag is stored as 1 or 0, the integer form Load reads back.
                            long deleteasint = (Deleted) ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleteasint);
                            cmd.Parameters.AddWithValue("@fertilityplanfieldworkorderid", _FertilityPlanFieldWorkOrderID);
                            cmd.ExecuteNonQuery();
                        }
                        dbcon.Close();
                    }
                    ExistsInDatabase = true;
                }
                Saved = true;

            }
            catch (Exception ex)
            {
                logger.Error("FertilityPlanFieldWorkOrder UpdateSaved Failed: " + ex.ToString());
                Saved = false;
            }

            return Saved;
        }


        private bool InsertNew(bool AddRevision)
        {
            bool Saved = false;

            try
            {
                if (AddRevision)
                {
                    NewRevision();
                }
                lock (typeof(DatabaseLocker))
                {
                    // All five columns are inserted; SaveObject's existence check is what routes
                    // an already stored ID to UpdateSaved instead of here.
                    string SQL = "INSERT INTO fertilityplanfieldworkorders (fertilityplanfieldworkorderid,deleted,fieldworkorderid,fertilityplanid,sortorder) VALUES (@fertilityplanfieldworkorderid,@deleted,@fieldworkorderid,@fertilityplanid,@sortorder);";
                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        dbcon.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, dbcon))
                        {
                            cmd.Parameters.AddWithValue("@fieldworkorderid", _FieldWorkOrderID);
                            cmd.Parameters.AddWithValue("@fertilityplanid", _FertilityPlanID);
                            cmd.Parameters.AddWithValue("@sortorder", _SortOrder);
                            long deleteasint = (Deleted) ? 1 : 0;
                            cmd.Parameters.AddWithValue("@deleted", deleteasint);
                            cmd.Parameters.AddWithValue("@fertilityplanfieldworkorderid", _FertilityPlanFieldWorkOrderID);
                            cmd.ExecuteNonQuery();
                        }
                        dbcon.Close();
                    }
                    ExistsInDatabase = true;
                }
                Saved = true;
            }
            catch (Exception ex)
            {
                logger.Error("FertilityPlanFieldWorkOrder InsertNew Failed:" + ex.ToString());
                Saved = false;
            }

            return Saved;
        }

        /// <summary>
        /// Delete() records a deleted revision first, while Delete(false) skips that step.
        /// </summary>
        public bool Delete()
        {
            return Delete(true);
        }
        public bool Delete(bool AddRevision)
        {
            bool Saved = false;

            try
            {
                if (AddRevision == true)
                {
                    NewDeletedRevision();
                }

                lock (typeof(DatabaseLocker))
                {
                    // This is a soft delete: the row stays in the table with deleted=1, so Load
                    // can still read it back with Deleted set to true.
                    string SQL = "Update fertilityplanfieldworkorders set deleted=1 WHERE fertilityplanfieldworkorderid=@fertilityplanfieldworkorderid";

                    using (SQLiteConnection dbcon = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(SQL, dbcon))
                        {
                            dbcon.Open();
                            cmd.Parameters.AddWithValue("@fertilityplanfieldworkorderid", _FertilityPlanFieldWorkOrderID);

                            cmd.ExecuteNonQuery();

                            // ClearObject wipes every field, including the ID, so this instance no
                            // longer refers to the row; a later Save would generate a new ID and
                            // insert a new row.
                            ClearObject();
                        }
                        dbcon.Close();
                    }
                }
                // Set after ClearObject, which had reset it to false, so the object reports
                // Deleted as true on return while ExistsInDatabase stays false.
                this.Deleted = true;
                Saved = true;
            }
            catch (Exception ex)
            {
                logger.Error("Field Delete Failed: " + ex.ToString());
                Saved = false;
            }
            return Saved;
        }
    }
}
