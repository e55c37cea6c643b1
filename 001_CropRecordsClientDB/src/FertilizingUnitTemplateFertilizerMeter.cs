/*
 * Maps one row of the fertilizingunittemplatefertilizermeters table onto an object that links a
 * template ID to a fertilizer meter ID, with a description and an obsolete flag. The ID
 * constructor fills the fields through Load, which clears every field when the ID is empty or no
 * row matches. SaveObject gives the row a new Guid if it has none, checks whether that ID is
 * already stored, and then calls UpdateSaved or InsertNew. Each of those writes all columns and
 * raises a change event when DBInfo has an event source. Delete only sets the deleted column to 1;
 * it does not remove the row. Every database step holds the lock on typeof(DatabaseLocker) and
 * opens its own connection.
 */
using System;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using System.Data;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class FertilizingUnitTemplateFertilizerMeter : BaseRow, IFertilizingUnitTemplateFertilizerMeter
    {
        #region construction
        /// <summary>
        /// Leaves every field at its default, so RowID returns Guid.Empty until an ID is set or
        /// SaveObject generates one.
        /// </summary>
        public FertilizingUnitTemplateFertilizerMeter(DBInfo dbinfo): base()
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row at once; if the ID is empty or missing, the object ends up cleared with
        /// ExistsInDatabase false rather than throwing.
        /// </summary>
        public FertilizingUnitTemplateFertilizerMeter(DBInfo dbinfo, Guid fertilizingunittemplatefertilizermeterID): base()
        {
            init();
            this.DBInfo = dbinfo;
            Load(fertilizingunittemplatefertilizermeterID);
        }
        /// <summary>
        /// Sets the table and object names held by the base class; both constructors call this
        /// before anything else.
        /// </summary>
        private void init()
        {
            TableName = "fertilizingunittemplatefertilizermeters";
            ObjectName = "fertilizingunittemplatefertilizermeter";
        }
        #endregion

        #region base prop overrides
        /// <summary>
        /// Exposes this row's primary key through the base-class RowID override.
        /// </summary>
        public override Guid RowID()
        {
            return _FertilizingUnitTemplateFertilizerMeterID;
        }
        #endregion

        #region properties
        private Guid _FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
        public Guid FertilizingUnitTemplateFertilizerMeterID
        {
            get { return _FertilizingUnitTemplateFertilizerMeterID; }
            set { _FertilizingUnitTemplateFertilizerMeterID = value; }
        }

        private Guid _FertilizingUnitTemplateID = Guid.Empty;
        public Guid FertilizingUnitTemplateID
        {
            get { return _FertilizingUnitTemplateID; }
            set { _FertilizingUnitTemplateID = value; }
        }

        private string _Description = "";
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private bool _Obsolete = false;
        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }

        private Guid _FertilizerMeterID = Guid.Empty;
        public Guid FertilizerMeterID
        {
            get { return _FertilizerMeterID; }
            set { _FertilizerMeterID = value; }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Returns true only when a row with this ID is found; Guid.Empty skips the query entirely.
        /// The deleted column is read too, so a soft-deleted row still loads, with Deleted true.
        /// </summary>
        private bool Load(Guid fertilizingunittemplatefertilizermeterID)
        {
            bool returnValue = false;
            if (fertilizingunittemplatefertilizermeterID != Guid.Empty)
            {
                // All database work in this class runs under this same lock object, so reads and
                // writes from different threads of the process do not overlap.
                lock (typeof(DatabaseLocker))
                {
                    String sql = "SELECT * FROM fertilizingunittemplatefertilizermeters WHERE fertilizingunittemplatefertilizermeterid=@fertilizingunittemplatefertilizermeterid";
                    using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", fertilizingunittemplatefertilizermeterID);
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow dr = dt.Rows[0];
                                    _FertilizingUnitTemplateFertilizerMeterID = fertilizingunittemplatefertilizermeterID;
                                    // Guid columns are cast directly, so the adapter must return
                                    // them as Guid values; a string or DBNull here throws
                                    // InvalidCastException.
                                    _FertilizingUnitTemplateID = (Guid)dr["fertilizingunittemplateid"];
                                    _FertilizingUnitTemplateFertilizerMeterID = fertilizingunittemplatefertilizermeterID;
                                    _Description = dr["description"].ToString();
                                    _FertilizingUnitTemplateFertilizerMeterID = fertilizingunittemplatefertilizermeterID;
                                    _FertilizerMeterID = (Guid)dr["fertilizermeterid"];
                                    // Flags are stored as integers and read back as Int64: 0
                                    // becomes false and any other value, such as 1, becomes true.
                                    long longobsolete = (long)dr["obsolete"];
                                    _Obsolete = longobsolete != 0;
                                    long longdeleted = (long)dr["deleted"];
                                    this.Deleted = longdeleted != 0;
                                    returnValue = true;
                                    this.ExistsInDatabase = true;
                                }
                            }
                        }
                        conn.Close();
                    }
                }
            }
            // Clearing on failure means a failed load leaves no values from earlier state, and
            // ExistsInDatabase reads false.
            if (returnValue == false)
            {
                ClearObject();
            }
            return returnValue;
        }
        /// <summary>
        /// Resets every field to its initial default, including Deleted and ExistsInDatabase.
        /// </summary>
        private void ClearObject()
        {
            this._FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
            this._FertilizingUnitTemplateID = Guid.Empty;
            this._Description = "";
            this._FertilizerMeterID = Guid.Empty;
            this._Obsolete = false;
            this.ExistsInDatabase = false;
            Deleted = false;
        }
        #endregion

        #region save and delete
        /// <summary>
        /// Passes true so that UpdateSaved or InsertNew calls NewRevision before writing.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Used when a revision already exists, as in the sync factory that builds one from
        /// incoming data; passes false so no further revision is created here.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// A new object gets a fresh Guid first, so the existence query always runs with a real key
        /// and the insert path has an ID to store.
        /// </summary>
        public  void SaveObject(bool AddRevision)
        {
            if (_FertilizingUnitTemplateFertilizerMeterID == Guid.Empty)
            {
                _FertilizingUnitTemplateFertilizerMeterID = Guid.NewGuid();
            }
            bool exists = false;
            lock (typeof(DatabaseLocker))
            {
                String sql = "Select fertilizingunittemplatefertilizermeterid From fertilizingunittemplatefertilizermeters WHERE fertilizingunittemplatefertilizermeterid = @fertilizingunittemplatefertilizermeterid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", _FertilizingUnitTemplateFertilizerMeterID);
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                exists = true;
                            }
                        }
                    }
                    conn.Close();
                }
            }
            // An ID already in the table takes the UPDATE path, otherwise INSERT; for example, an
            // object built by the ID constructor from a stored row updates, while one from the
            // plain constructor inserts.
            if (exists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }
        /// <summary>
        /// Writes every column, including deleted, so saving an object whose Deleted is true also
        /// marks the stored row deleted.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                String sql = "UPDATE fertilizingunittemplatefertilizermeters SET fertilizingunittemplateid=@fertilizingunittemplateid,description=@description,fertilizermeterid=@fertilizermeterid,obsolete=@obsolete,deleted=@deleted " +
                                "WHERE fertilizingunittemplatefertilizermeterid=@fertilizingunittemplatefertilizermeterid;";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", _FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fertilizermeterid", _FertilizerMeterID);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", _FertilizingUnitTemplateFertilizerMeterID);
                        // Booleans are written as 0 or 1, matching how Load reads them back.
                        long longobsolete = _Obsolete == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", longobsolete);
                        long longdeleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", longdeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                this.ExistsInDatabase = true;
            }
            // The event fires after the write and outside the lock; with no event source
            // configured, nothing is raised.
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilizingUnitTemplateFertilizerMeter_Changed(_FertilizingUnitTemplateID, _FertilizingUnitTemplateFertilizerMeterID, CREventTypeVerb.Update);
            }
        }
        /// <summary>
        /// Writes the same column set as UpdateSaved; the event verb is Create instead of Update.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }
            lock (typeof(DatabaseLocker))
            {
                String sql = "INSERT INTO fertilizingunittemplatefertilizermeters (fertilizingunittemplatefertilizermeterid,obsolete,fertilizingunittemplateid,description,fertilizermeterid,deleted) " +
                                "VALUES (@fertilizingunittemplatefertilizermeterid,@obsolete,@fertilizingunittemplateid,@description,@fertilizermeterid,@deleted);";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", _FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@description", _Description);
                        cmd.Parameters.AddWithValue("@fertilizermeterid", _FertilizerMeterID);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", _FertilizingUnitTemplateFertilizerMeterID);
                        long longobsolete = _Obsolete == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", longobsolete);
                        long longdeleted = Deleted == true ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", longdeleted);
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                this.ExistsInDatabase = true;
            }
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilizingUnitTemplateFertilizerMeter_Changed(_FertilizingUnitTemplateID, _FertilizingUnitTemplateFertilizerMeterID, CREventTypeVerb.Create);
            }
        }
        /// <summary>
        /// Records a deleted revision before marking the row deleted.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Marks the row deleted in the table rather than removing it, then clears the object.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            //eventargs info
            Guid fertilizingunittemplateid = _FertilizingUnitTemplateID;
            // ClearObject below resets both IDs to Guid.Empty, so they are copied first to go into
            // the change event.
            Guid fertilizingunittemplatefertilizermeterid = _FertilizingUnitTemplateFertilizerMeterID;

            lock (typeof(DatabaseLocker))
            {
                String sql = "Update fertilizingunittemplatefertilizermeters set deleted = 1 WHERE fertilizingunittemplatefertilizermeterid=@fertilizingunittemplatefertilizermeterid";
                using (SQLiteConnection conn = new SQLiteConnection(this.DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                    {
                        conn.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", _FertilizingUnitTemplateFertilizerMeterID);
                        cmd.ExecuteNonQuery();
                        // After this the object holds Guid.Empty as its ID, so a later Save would
                        // insert a new row under a new Guid rather than touch the deleted one.
                        ClearObject();
                    }
                    conn.Close();
                }
            }
            // Set after ClearObject, which had reset it to false, so the object still reports
            // Deleted true.
            Deleted = true;
            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilizingUnitTemplateFertilizerMeter_Changed(fertilizingunittemplateid, fertilizingunittemplatefertilizermeterid, CREventTypeVerb.Destroy);
            }

        }
        #endregion

    }
}
