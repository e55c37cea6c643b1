/*
 * Maps one row of the fertilizermeters table to an object that can be loaded by id, saved as an
 * insert or an update, and soft-deleted. The id constructor calls Load, which fills the fields
 * from the row. When the id is empty or no row matches, Load resets everything through ClearObject
 * instead. SaveObject decides between insert and update by querying for the current id, and
 * creates a new Guid first if the object has none. Each database step opens its own connection
 * under a lock on typeof(DatabaseLocker), and each write raises FertilizerMeter_Changed on
 * DBInfo.CREventSource when one is set.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FertilizerMeter : BaseRow, IFertilizerMeter
    {
        #region Interface (public) methods
        /// <summary>
        /// Returns the primary key field, so an object that was never loaded or saved reports
        /// Guid.Empty here.
        /// </summary>
        public override Guid RowID()
        {
            return _FertilizerMeterID;
        }

        #endregion

        #region class variables (public)
        public Guid FertilizerMeterID //primary key FertilizerMeterID
        {
            get { return _FertilizerMeterID; }
            set { _FertilizerMeterID = value; }
        }
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }
        public string MeterType
        {
            get { return _MeterType; }
            set { _MeterType = value; }
        }
        /// <summary>
        /// MeterMin and MeterMax are kept and stored as text and are never parsed, so any string
        /// round-trips through the table unchanged.
        /// </summary>
        public string MeterMin
        {
            get { return _MeterMin; }
            set { _MeterMin = value; }
        }
        public string MeterMax
        {
            get { return _MeterMax; }
            set { _MeterMax = value; }
        }
        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }
        #endregion

        #region class variables (private)
        /// <summary>
        /// Guid.Empty marks an object not yet tied to a row; SaveObject replaces it with a new Guid
        /// on the first save.
        /// </summary>
        private Guid _FertilizerMeterID = Guid.Empty;
        private string _Model = "";
        private string _MeterType = "";
        private string _MeterMin = "";
        private string _MeterMax = "";
        private string _Manufacturer = "";
        /// <summary>
        /// Stored as an integer 0 or 1 in the obsolete column and passed along with every change
        /// event.
        /// </summary>
        private bool _Obsolete = false;

        public bool Obsolete
        {
            get { return _Obsolete; }
            set { _Obsolete = value; }
        }


        #endregion

        #region Constructors & init
        /// <summary>
        /// Leaves every field at its default and reads nothing from the database, so a first Save
        /// inserts a new row under a fresh Guid.
        /// </summary>
        public FertilizerMeter(DBInfo dbinfo) //create empty
        {
            init();
            this.DBInfo = dbinfo;
        }
        /// <summary>
        /// If no row has this id, Load resets the object, so FertilizerMeterID afterwards reads
        /// Guid.Empty rather than the id that was asked for.
        /// </summary>
        public FertilizerMeter(DBInfo dbinfo, Guid fertilizermeterID)
        {
            init();
            this.DBInfo = dbinfo;
            Load(fertilizermeterID);
        }
        /// <summary>
        /// Sets the base-class table and object names; both constructors run this before assigning
        /// DBInfo.
        /// </summary>
        private void init()
        {
            TableName = "fertilizermeters";
            ObjectName = "fertilizermeter";

        }
        #endregion

        #region Private methods
        /// <summary>
        /// Returns true and sets ExistsInDatabase only when a row matched; the key filter narrows
        /// the result, and only the first returned row is read.
        /// </summary>
        private bool Load(Guid fertilizermeterID)
        {
            bool Result = false;

            // An empty id skips the query entirely, so Result stays false and the object is
            // cleared below.
            if (fertilizermeterID != Guid.Empty)
            {
                // Locking on the shared DatabaseLocker type object serializes this read with every
                // other database call in the process that takes the same lock.
                lock (typeof(DatabaseLocker))
                {
                    string SelectCmdText = @"SELECT * FROM fertilizermeters WHERE fertilizermeterid=@fertilizermeterid";
                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(SelectCmdText, con))
                        {
                            cmd.Parameters.AddWithValue("@fertilizermeterid", fertilizermeterID);
                            // The adapter takes the base-class TimingLogger; Fill copies the
                            // matched rows into an in-memory DataTable that the code below reads.
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    DataRow row = dt.Rows[0];
                                    _FertilizerMeterID = fertilizermeterID;
                                    _Model = row["model"].ToString();

                                    _FertilizerMeterID = fertilizermeterID;
                                    _MeterType = row["metertype"].ToString();

                                    _FertilizerMeterID = fertilizermeterID;
                                    _MeterMin = row["metermin"].ToString();

                                    _FertilizerMeterID = fertilizermeterID;
                                    _MeterMax = row["metermax"].ToString();

                                    _FertilizerMeterID = fertilizermeterID;
                                    _Manufacturer = row["manufacturer"].ToString();

                                    // The unboxing casts need the obsolete and deleted columns to
                                    // hold integers; any nonzero value counts as true, so a stored
                                    // 2 reads the same as 1.
                                    long l = (long)row["obsolete"];
                                    _Obsolete = (l != 0);

                                    long l2 = (long)row["deleted"];
                                    Deleted = (l2 != 0);

                                    Result = true;
                                    ExistsInDatabase = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            // Covers both the empty-id case and the no-match case, so a failed load never leaves
            // values from an earlier state behind.
            if (Result == false)
            {
                ClearObject();
            }

            return Result;
        }

        /// <summary>
        /// Resets every field to its constructor default and clears both base-class flags; with the
        /// id back at Guid.Empty, a later Save would insert under a brand new Guid.
        /// </summary>
        private void ClearObject()
        {
            _FertilizerMeterID = Guid.Empty;
            _Model = "";
            _MeterType = "";
            _MeterMin = "";
            _MeterMax = "";
            _Manufacturer = "";
            _Obsolete = false;
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Saves and asks for a new revision, while the Revision overload below saves with
        /// AddRevision false, so NewRevision is not called.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Example: a fresh object with Guid.Empty gets a new Guid, the SELECT finds nothing, and
        /// InsertNew runs. Calling it again finds that Guid and runs UpdateSaved.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            if (_FertilizerMeterID == Guid.Empty)
            {
                _FertilizerMeterID = Guid.NewGuid();
            }
            bool Exists = false;

            //determine insert or update
            lock (typeof(DatabaseLocker))
            {
                // Only existence matters here, so only the key column is selected.
                string SelectCmdText = @"Select fertilizermeterid From fertilizermeters WHERE fertilizermeterid = @fertilizermeterid";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(SelectCmdText, con))
                    {
                        con.Open();

                        cmd.Parameters.AddWithValue("@fertilizermeterid", _FertilizerMeterID);

                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                Exists = true;
                            }
                        }
                    }
                    con.Close();
                }
            }
            if (Exists == true)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// When requested, NewRevision runs before the UPDATE and outside the database lock.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }


            lock (typeof(DatabaseLocker))
            {
                // Writes every data column, including the base-class Deleted flag, to the row that
                // matches the current id.
                string UpdateCmdText = @"UPDATE fertilizermeters SET model=@model,metertype=@metertype,metermin=@metermin,metermax=@metermax,manufacturer=@manufacturer,obsolete=@obsolete,deleted=@deleted  WHERE fertilizermeterid=@fertilizermeterid;";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(UpdateCmdText, con))
                    {
                        cmd.Parameters.AddWithValue("@model", _Model);
                        cmd.Parameters.AddWithValue("@metertype", _MeterType);
                        cmd.Parameters.AddWithValue("@metermin", _MeterMin);
                        cmd.Parameters.AddWithValue("@metermax", _MeterMax);
                        cmd.Parameters.AddWithValue("@manufacturer", _Manufacturer);

                        cmd.Parameters.AddWithValue("@fertilizermeterid", _FertilizerMeterID);
                        // Booleans go to SQLite as long 1 or 0, matching how Load reads them back.
                        long l = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", l);
                        long l2 = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", l2);

                        cmd.ExecuteNonQuery();
                    }

                    con.Close();

                }
                // The event is raised inside the lock after the connection has closed, with the
                // Update verb.
                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilizerMeter_Changed(_FertilizerMeterID, _Obsolete, CREventTypeVerb.Update);
                }
                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Binds the same values as UpdateSaved but issues an INSERT, and raises the event with the
        /// Create verb.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision)
            {
                NewRevision();
            }

            lock (typeof(DatabaseLocker))
            {
                string InsertStatement = @"INSERT INTO fertilizermeters (fertilizermeterid,obsolete,model,metertype,metermin,metermax,manufacturer,deleted) VALUES (@fertilizermeterid,@obsolete,@model,@metertype,@metermin,@metermax,@manufacturer,@deleted);";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand(InsertStatement, con))
                    {
                        cmd.Parameters.AddWithValue("@model", _Model);
                        cmd.Parameters.AddWithValue("@metertype", _MeterType);
                        cmd.Parameters.AddWithValue("@metermin", _MeterMin);
                        cmd.Parameters.AddWithValue("@metermax", _MeterMax);
                        cmd.Parameters.AddWithValue("@manufacturer", _Manufacturer);

                        cmd.Parameters.AddWithValue("@fertilizermeterid", _FertilizerMeterID);
                        long l = _Obsolete ? 1 : 0;
                        cmd.Parameters.AddWithValue("@obsolete", l);
                        long l2 = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", l2);

                        cmd.ExecuteNonQuery();
                    }

                    con.Close();

                }

                if (DBInfo.CREventSource != null)
                {
                    DBInfo.CREventSource.FertilizerMeter_Changed(_FertilizerMeterID, _Obsolete, CREventTypeVerb.Create);
                }

                ExistsInDatabase = true;
            }
        }

        /// <summary>
        /// Soft-deletes the row and records a deleted revision; the row stays in the table with
        /// deleted set to 1.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }

        public void Delete(bool AddRevision)
        {
            if (AddRevision)
            {
                NewDeletedRevision();
            }

            // The id and obsolete flag are copied first because ClearObject below resets them, and
            // the Destroy event still needs the original values.
            Guid tli = _FertilizerMeterID;
            bool bol = _Obsolete;

            lock (typeof(DatabaseLocker))
            {
                string DeleteCommandText = @"Update fertilizermeters set deleted = 1 WHERE fertilizermeterid=@fertilizermeterid";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(DeleteCommandText, con))
                    {
                        con.Open();

                        // The parameter is bound from the field before ClearObject runs, so the
                        // UPDATE targets the original id.
                        cmd.Parameters.AddWithValue("@fertilizermeterid", _FertilizerMeterID);
                        cmd.ExecuteNonQuery();
                        ClearObject();
                    }
                    con.Close();
                }
            }
            // Set after ClearObject, which had reset it to false, so the cleared object still
            // reports itself as deleted.
            Deleted = true;

            if (DBInfo.CREventSource != null)
            {
                DBInfo.CREventSource.FertilizerMeter_Changed(tli, bol, CREventTypeVerb.Destroy);
            }
        }
        #endregion
    }
}
