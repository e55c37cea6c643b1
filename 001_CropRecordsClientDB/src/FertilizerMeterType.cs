/*
 * Maps one row of the fertilizermetertypes SQLite table to an object that can be loaded, reloaded,
 * saved and soft-deleted. The row holds a sort order, meter type text, minimum and maximum as
 * text, and a description. Load copies the row into the private fields or, when the ID is empty or
 * not found, blanks them through ClearObject. SaveObject gives a new object a GUID, checks whether
 * that ID has a row, and calls UpdateSaved or InsertNew; each may add a revision first and then
 * raises a change event on DBInfo.CREventSource. Every database step holds the lock on
 * typeof(DatabaseLocker) and opens its own connection.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using System.ComponentModel;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class FertilizerMeterType : BaseRow,CropRecordsPCL.Models.IFertilizerMeterType
    {
        /// <summary>
        /// Key the base class uses for this row, the meter type ID.
        /// </summary>
        override public Guid RowID()
        {
            return _FertilizerMeterTypeID;
        }

        #region Constructor, initialization, Load, ClearObject
        #region Construtors, etc
        //Constructor
        public FertilizerMeterType(DBInfo dbinfo)
        {
            // A blank object keeps Guid.Empty until SaveObject assigns a GUID.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row has this ID, the object is left blank with an empty ID, so a caller that wants
        /// to keep the ID must set it again.
        /// </summary>
        public FertilizerMeterType(DBInfo dbinfo, Guid fertilizermetertypeID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(fertilizermetertypeID);
        }
        /// <summary>
        /// Names the table and object for the base class; both constructors run it first.
        /// </summary>
        void init()
        {
            TableName = "fertilizermetertypes";
            ObjectName = "fertilizermetertype";
        }
        #endregion
        /// <summary>
        /// Reads the current ID's row again, discarding unsaved edits; it returns false and blanks
        /// the object when the ID is empty or the row is gone.
        /// </summary>
        public bool Reload()
        {
            return Load(_FertilizerMeterTypeID);
        }

        //returns true if successful
        bool Load(Guid fertilizermetertypeID)
        {
            // False until a row is copied, so every other path ends in ClearObject.
            bool bRetVal = false;

            // fertilizermetertype
            if (fertilizermetertypeID != Guid.Empty)
            {
                // Serializes this read with every other database step that locks the same type.
                lock (typeof(DatabaseLocker))
                {
                    string SQL = "SELECT * FROM fertilizermetertypes WHERE fertilizermetertypeid=@fertilizermetertypeid";
                    using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        se.Open();
                        using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                        {
                            sc.Parameters.AddWithValue("@fertilizermetertypeid", fertilizermetertypeID);
                            using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(sc, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _FertilizerMeterTypeID = fertilizermetertypeID;
                                    // SQLite hands integers back as long; a NULL sortorder would
                                    // make this cast throw InvalidCastException.
                                    _SortOrder = (long)dr["sortorder"];
                                    _FertilizerMeterTypeID = fertilizermetertypeID;
                                    // ToString turns a NULL column into an empty string, so the
                                    // text fields are never null after a load, and the minimum and
                                    // maximum are kept as text whatever the column holds.
                                    _MeterType = dr["metertype"].ToString();
                                    _FertilizerMeterTypeID = fertilizermetertypeID;
                                    _MeterMin = dr["metermin"].ToString();
                                    _FertilizerMeterTypeID = fertilizermetertypeID;
                                    _MeterMax = dr["metermax"].ToString();
                                    _FertilizerMeterTypeID = fertilizermetertypeID;
                                    _Description = dr["description"].ToString();
                                    // Any nonzero value means obsolete; the deleted flag below
                                    // follows the same rule.
                                    long intObsolete = (long)dr["obsolete"];
                                    if (intObsolete == 0) { _Obsolete = false; }
                                    else { _Obsolete = true; }
                                    long intDeleted = (long)dr["deleted"];
                                    if (intDeleted == 0) { Deleted = false; }
                                    else { Deleted = true; }
                                    bRetVal = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }

                        se.Close();
                    }
                }
            }

            // Blanking on failure keeps values from an earlier load from surviving a failed
            // Reload.
            if (bRetVal == false)
            {
                ClearObject();
            }

            return bRetVal;
        }

        /// <summary>
        /// Resets all fields, the ID included, so the object looks new: a later SaveObject would
        /// give it a fresh GUID and insert a row.
        /// </summary>
        private void ClearObject()
        {
            _FertilizerMeterTypeID = Guid.Empty;
            _SortOrder = 0;
            _MeterType="";
            _MeterMin = "";
            _MeterMax = "";
            _Description = "";
            _Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }


        #endregion

        #region Database Save Logic
        #region Public Save/SaveObject methods
        public void Save()
        {
            // This overload adds a revision before writing.
            SaveObject(true);
        }
        /// <summary>
        /// The passed revision isn't read; this overload only tells SaveObject not to add one.
        /// </summary>
        public void Save(Revision rev)
        {
            //the revision already exists... it was passed to me...do not add another.
            SaveObject(false);
        }

        /// <summary>
        /// The UPDATE-or-INSERT choice comes from a lookup of the current ID in the table, not from
        /// ExistsInDatabase.
        /// </summary>
        public void SaveObject(Boolean AddRevision)
        {
            //intercept new objects and create a unique identifier for this meter type if one was not given already
            if (_FertilizerMeterTypeID == Guid.Empty)
            {
                // Example: a new object with Guid.Empty gets a GUID here, the lookup finds no row,
                // and InsertNew writes it; a loaded object keeps its ID, the lookup finds the row,
                // and UpdateSaved runs.
                _FertilizerMeterTypeID = Guid.NewGuid();
            }

            bool UpdateSave = false;

            //determine if we're updating an object or creating a new object.... All objects have a unique identifier.
            lock (typeof(DatabaseLocker))
            {
                string SQL = "Select fertilizermetertypeid From fertilizermetertypes WHERE fertilizermetertypeid = @fertilizermetertypeid";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        se.Open();
                        sc.Parameters.AddWithValue("@fertilizermetertypeid", _FertilizerMeterTypeID);
                        using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(sc, TimingLogger)) {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                UpdateSave = true;
                            }
                        }
                    }
                    se.Close();
                }
            }

            // The lock was released after the check, and the chosen write method takes it again.
            if (UpdateSave == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        #endregion
        #region SQL manipulation
        //Must save this to the database.
        //  Normally called from the Save method
        private void UpdateSaved(Boolean AddRevision)
        {
            //make sure we have a revision table entry for this object
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // Rewrites every stored column for this ID; if the row no longer exists, nothing
                // changes and no error is raised.
                string SQL = "UPDATE fertilizermetertypes SET sortorder=@sortorder,metertype=@metertype,metermin=@metermin,metermax=@metermax,description=@description,obsolete=@obsolete,deleted=@deleted " +
                        " WHERE fertilizermetertypeid=@fertilizermetertypeid;";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    se.Open();
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {

                        sc.Parameters.AddWithValue("@sortorder", _SortOrder);
                        sc.Parameters.AddWithValue("@metertype", _MeterType);
                        sc.Parameters.AddWithValue("@metermin", _MeterMin);
                        sc.Parameters.AddWithValue("@metermax", _MeterMax);
                        sc.Parameters.AddWithValue("@description", _Description);
                        sc.Parameters.AddWithValue("@fertilizermetertypeid", _FertilizerMeterTypeID);

                        // Booleans go in as 1 or 0, matching the nonzero test in Load.
                        long tempObsolete;
                        if (_Obsolete) { tempObsolete = 1; } else { tempObsolete = 0; }
                        sc.Parameters.AddWithValue("@obsolete", tempObsolete);

                        long tempDeleted;
                        if (Deleted) { tempDeleted = 1; } else { tempDeleted = 0; }
                        sc.Parameters.AddWithValue("@deleted", tempDeleted);

                        sc.ExecuteNonQuery();
                    }
                    se.Close();
                }

                // Reached only if the UPDATE didn't throw.
                ExistsInDatabase = true;

                // Sends the ID, meter type and obsolete flag with the Update verb while still
                // holding the lock; nothing is raised when no event source is attached.
                if(DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FertilizerMeterType_Changed(_FertilizerMeterTypeID, _MeterType,_Obsolete,CREventTypeVerb.Update); 
            }
        }

        //normally called from the save method
        private void InsertNew(Boolean AddRevision)
        {
            //make sure we have a revision table entry for this new object
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // The column order here doesn't have to match the order of the parameter calls,
                // because parameters are bound by name.
                string SQL = "INSERT INTO fertilizermetertypes (fertilizermetertypeid,obsolete,sortorder,metertype,metermin,metermax,description,deleted) " +
                        "VALUES (@fertilizermetertypeid,@obsolete,@sortorder,@metertype,@metermin,@metermax,@description,@deleted);";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    se.Open();
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        sc.Parameters.AddWithValue("@sortorder", _SortOrder);
                        sc.Parameters.AddWithValue("@metertype", _MeterType);
                        sc.Parameters.AddWithValue("@metermin", _MeterMin);
                        sc.Parameters.AddWithValue("@metermax", _MeterMax);
                        sc.Parameters.AddWithValue("@description", _Description);
                        sc.Parameters.AddWithValue("@fertilizermetertypeid", _FertilizerMeterTypeID);

                        long tempObsolete;
                        if (_Obsolete) { tempObsolete = 1; }
                        else { tempObsolete = 0; }
                        sc.Parameters.AddWithValue("@obsolete", tempObsolete);

                        long tempDeleted;
                        if (Deleted) { tempDeleted = 1; }
                        else { tempDeleted = 0; }
                        sc.Parameters.AddWithValue("@deleted", tempDeleted);

                        sc.ExecuteNonQuery();
                    }
                    se.Close();
                }

                ExistsInDatabase = true;

                // Same event as an update, but with the Create verb.
                if(DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FertilizerMeterType_Changed(_FertilizerMeterTypeID,_MeterType,_Obsolete,CREventTypeVerb.Create); 
            }
        }
        #endregion

        public void Delete()
        {
            // This overload adds a deleted-revision before marking the row.
            Delete(true);
        }
        public void Delete(Boolean AddRevision)
        {
            // Runs while the fields still hold the row's values.
            if (AddRevision) { NewDeletedRevision(); }
            // The ID, meter type and obsolete flag are copied first, because ClearObject below
            // empties them and the Destroy event still needs them.
            Guid Oldfertilizermetertypeid = _FertilizerMeterTypeID;
            string MeterType = _MeterType;
            var OldObsolete =_Obsolete;

            lock (typeof(DatabaseLocker))
            {
                //Mark the record as deleted in the database
                string SQL = "Update fertilizermetertypes set deleted = 1 WHERE fertilizermetertypeid=@fertilizermetertypeid";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        se.Open();
                        sc.Parameters.AddWithValue("@fertilizermetertypeid", _FertilizerMeterTypeID);
                        // Only the deleted column changes; the row and its other columns stay in
                        // the table.
                        sc.ExecuteNonQuery();
                        // ClearObject also resets Deleted to false, which is why Deleted is set to
                        // true again after the lock.
                        ClearObject();
                    }
                    se.Close();
                }
            }

            // The instance now has an empty ID with Deleted true, so it no longer refers to the
            // row just marked.
            Deleted = true;

            // Raised outside the lock, using the values copied before clearing.
            if(DBInfo.CREventSource != null)
                DBInfo.CREventSource.FertilizerMeterType_Changed(Oldfertilizermetertypeid,MeterType,OldObsolete,CREventTypeVerb.Destroy); 
        }
        #endregion



        /// <summary>
        /// Primary key of the row; Guid.Empty means no row has been assigned yet.
        /// </summary>
        private Guid _FertilizerMeterTypeID = Guid.Empty;
        public Guid FertilizerMeterTypeID
        {
            get { return _FertilizerMeterTypeID; }
            set { _FertilizerMeterTypeID = value; }
        }
        /// <summary>
        /// Read from and written to the sortorder column as a long; ClearObject resets it to 0.
        /// </summary>
        private long _SortOrder = 0;
        public long SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }
        private string _MeterType = "";
        public string MeterType
        {
            get { return _MeterType; }
            set { _MeterType = value; }
        }
        /// <summary>
        /// Minimum and maximum are held as text, not numbers, both here and in the SQL parameters.
        /// </summary>
        private string _MeterMin = "";
        public string MeterMin
        {
            get { return _MeterMin; }
            set { _MeterMin = value; }
        }
        private string _MeterMax = "";
        public string MeterMax
        {
            get { return _MeterMax; }
            set { _MeterMax = value; }
        }
        private string _Description = "";
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }


        /// <summary>
        /// Saved as 0 or 1 in the obsolete column.
        /// </summary>
        private bool _Obsolete = false;
        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }

    }
}
