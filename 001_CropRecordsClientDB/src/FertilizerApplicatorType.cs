/*
 * Maps one row of the fertilizerapplicatortypes SQLite table to an object that can be loaded by
 * ID, saved and soft-deleted. Load copies the row into the private fields. When the ID is empty or
 * no row matches, Load blanks the fields through ClearObject instead. SaveObject gives an object
 * without an ID a new GUID and asks the table whether that ID already has a row. It then runs
 * UpdateSaved or InsertNew, each of which may add a revision first and then raises a change event
 * on DBInfo.CREventSource. Every database step holds the lock on typeof(DatabaseLocker) and opens
 * its own connection from DBInfo.ConnectionString.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public class FertilizerApplicatorType : BaseRow, CropRecordsPCL.Models.IFertilizerApplicatorType
    {
        /// <summary>
        /// Gives the base class the key of this row, the applicator type ID, which is Guid.Empty
        /// until a load finds a row or a save assigns one.
        /// </summary>
        override public Guid RowID()
        {
            return _FertilizerApplicatorTypeID;
        }

        #region Constructor, initialization, Load, ClearObject
        #region Construtors, etc
        //Constructor
        public FertilizerApplicatorType(DBInfo dbinfo)
        {
            // A blank object keeps Guid.Empty as its ID until SaveObject gives it a new GUID.
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row has this ID, Load leaves the object blank with an empty ID and
        /// ExistsInDatabase false, so a caller that needs the ID kept must set it again afterward,
        /// as the sync code does.
        /// </summary>
        public FertilizerApplicatorType(DBInfo dbinfo, Guid fertilizerapplicatortypeID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(fertilizerapplicatortypeID);
        }
        /// <summary>
        /// Sets the table and object names the base class works with; both constructors run it
        /// before anything else.
        /// </summary>
        void init()
        {
            TableName = "fertilizerapplicatortypes";
            ObjectName = "fertilizerapplicatortype";
        }
        #endregion

        //returns true if successful
        bool Load(Guid airdrillTypeID)
        {
            // Starts false so that every path that doesn't copy a row falls through to ClearObject
            // below.
            bool bRetVal = false;

            // fertilizerapplicatortype
            if (airdrillTypeID != Guid.Empty)
            {
                // Serializes this read with every other database step in the process that locks
                // the same type.
                lock (typeof(DatabaseLocker))
                {
                    string SQL = "SELECT * FROM fertilizerapplicatortypes WHERE fertilizerapplicatortypeid=@fertilizerapplicatortypeid";
                    using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        se.Open();
                        using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                        {
                            sc.Parameters.AddWithValue("@fertilizerapplicatortypeid", airdrillTypeID);
                            using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(sc,TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first returned row is read.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _FertilizerApplicatorTypeID = airdrillTypeID;
                                    _ApplicatorType = dr["applicatortype"].ToString();
                                    // SQLite integers come back as long, so the flag is cast to
                                    // long and any nonzero value counts as true; a NULL in the
                                    // column would make the cast throw InvalidCastException.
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

            // On an empty ID or a missing row the object is reset, so no values from an earlier
            // load survive.
            if (bRetVal == false)
            {
                ClearObject();
            }

            return bRetVal;
        }

        /// <summary>
        /// Resets every field, the ID included, so a cleared object looks new: a following
        /// SaveObject would give it a fresh GUID and insert a row.
        /// </summary>
        private void ClearObject()
        {
            _FertilizerApplicatorTypeID = Guid.Empty;
            _ApplicatorType = "";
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
        /// The revision argument isn't read; this overload only tells SaveObject not to add a
        /// revision of its own.
        /// </summary>
        public void Save(Revision rev)
        {
            //the revision already exists... it was passed to me...do not add another.
            SaveObject(false);
        }

        /// <summary>
        /// Chooses between UPDATE and INSERT by asking the database whether the current ID has a
        /// row, not by reading ExistsInDatabase.
        /// </summary>
        public void SaveObject(Boolean AddRevision)
        {
            //intercept new objects and create a unique identifier for this applicator type if one was not given already
            if (_FertilizerApplicatorTypeID == Guid.Empty)
            {
                // Example: a new object with Guid.Empty gets a fresh GUID here, the lookup below
                // finds no row, and InsertNew writes it.
                _FertilizerApplicatorTypeID = Guid.NewGuid();
            }

            bool UpdateSave = false;

            //determine if we're updating an object or creating a new object.... All objects have a unique identifier.
            lock (typeof(DatabaseLocker))
            {
                string SQL = "Select fertilizerapplicatortypeid From fertilizerapplicatortypes WHERE fertilizerapplicatortypeid = @fertilizerapplicatortypeid";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        se.Open();
                        sc.Parameters.AddWithValue("@fertilizerapplicatortypeid", _FertilizerApplicatorTypeID);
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

            // The lock is released after the existence check, and the write method takes it again.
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
                // Overwrites all stored columns for this ID; if no row has the ID, the UPDATE
                // changes nothing and raises no error.
                string SQL = "UPDATE fertilizerapplicatortypes SET applicatortype=@applicatortype,obsolete=@obsolete,deleted=@deleted " +
                        " WHERE fertilizerapplicatortypeid=@fertilizerapplicatortypeid;";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    se.Open();
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {

                        sc.Parameters.AddWithValue("@applicatortype", _ApplicatorType);
                        sc.Parameters.AddWithValue("@fertilizerapplicatortypeid", _FertilizerApplicatorTypeID);

                        // Booleans are stored as 1 or 0, matching the nonzero test in Load.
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

                // Reached only if ExecuteNonQuery didn't throw, so a failed write also skips the
                // event.
                ExistsInDatabase = true;

                // The event is raised inside the lock and only when an event source is attached;
                // it carries the ID, applicator type and obsolete flag with the Update verb.
                if(DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FertilizerApplicatorType_Changed(_FertilizerApplicatorTypeID, _ApplicatorType,_Obsolete,CREventTypeVerb.Update); 
            }
        }

        //normally called from the save method
        private void InsertNew(Boolean AddRevision)
        {
            //make sure we have a revision table entry for this new object
            if (AddRevision) { NewRevision(); }

            lock (typeof(DatabaseLocker))
            {
                // The ID comes from SaveObject, which only takes this path when its lookup found
                // no row with that ID.
                string SQL = "INSERT INTO fertilizerapplicatortypes (fertilizerapplicatortypeid,obsolete,applicatortype,deleted) " +
                        "VALUES (@fertilizerapplicatortypeid,@obsolete,@applicatortype,@deleted);";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    se.Open();
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        sc.Parameters.AddWithValue("@applicatortype", _ApplicatorType);
                        sc.Parameters.AddWithValue("@fertilizerapplicatortypeid", _FertilizerApplicatorTypeID);

                        long tempObsolete;
                        if (_Obsolete) { tempObsolete = 1; }
                        else { tempObsolete = 0; }
                        sc.Parameters.AddWithValue("@obsolete", tempObsolete);

                        long tempDeleted;
                        if (Deleted ) { tempDeleted = 1; }
                        else { tempDeleted = 0; }
                        sc.Parameters.AddWithValue("@deleted", tempDeleted);

                        sc.ExecuteNonQuery();
                    }
                    se.Close();
                }

                ExistsInDatabase = true;

                // Same event as in UpdateSaved, but with the Create verb.
                if(DBInfo.CREventSource != null)
                    DBInfo.CREventSource.FertilizerApplicatorType_Changed(_FertilizerApplicatorTypeID,_ApplicatorType,_Obsolete,CREventTypeVerb.Create); 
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
            // The ID, type and obsolete flag are copied out first, because ClearObject below
            // empties them and the Destroy event still needs them.
            Guid OldGuid = _FertilizerApplicatorTypeID;
            string ApplicatorType = _ApplicatorType;
            var OldObsolete =_Obsolete;

            lock (typeof(DatabaseLocker))
            {
                //Mark the record as deleted in the database
                string SQL = "Update fertilizerapplicatortypes set deleted = 1 WHERE fertilizerapplicatortypeid=@fertilizerapplicatortypeid";
                using (SQLiteConnection se = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        se.Open();
                        sc.Parameters.AddWithValue("@fertilizerapplicatortypeid", _FertilizerApplicatorTypeID);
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

            // Raised outside the lock, unlike the save events, using the values copied before
            // clearing.
            if(DBInfo.CREventSource != null)
                DBInfo.CREventSource.FertilizerApplicatorType_Changed(OldGuid,ApplicatorType,OldObsolete,CREventTypeVerb.Destroy); 
        }
        #endregion



        /// <summary>
        /// Primary key of the row; Guid.Empty means the object has no row yet.
        /// </summary>
        private Guid _FertilizerApplicatorTypeID = Guid.Empty;
        public Guid FertilizerApplicatorTypeID
        {
            get { return _FertilizerApplicatorTypeID; }
            // Setting the ID directly decides which row SaveObject and Delete act on.
            set { _FertilizerApplicatorTypeID = value; }
        }
        /// <summary>
        /// Stored in the applicatortype column; Load fills it through ToString, so a NULL column
        /// becomes an empty string.
        /// </summary>
        private string _ApplicatorType = "";
        public string ApplicatorType
        {
            get { return _ApplicatorType; }
            set { _ApplicatorType = value; }
        }


        /// <summary>
        /// Stored as 0 or 1 in the obsolete column; FertilizerApplicatorType_Manager can leave rows
        /// flagged obsolete out of its list.
        /// </summary>
        private bool _Obsolete = false;
        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }

    }
}
