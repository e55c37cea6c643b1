/*
 * Maps one row of the fertilizingunits SQLite table to an object that can be loaded, saved as an
 * insert or an update, and soft-deleted. Every query here opens its own connection inside a lock
 * on the DatabaseLocker type, so these calls are serialized with any other code that locks that
 * same type. Loading copies the columns into private fields, and a missing row resets every field
 * to its default. Saving first checks whether the ID is already stored and then runs either the
 * UPDATE or the INSERT. Writes can record a revision first and, after the write, notify
 * DBInfo.CREventSource with the unit ID, the equipment ID and a Create, Update or Destroy verb.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FertilizingUnit : BaseRow, IFertilizingUnit
    {
        /// <summary>
        /// Primary key. Guid.Empty means the unit has not been saved yet, and SaveObject assigns a
        /// new GUID in that case.
        /// </summary>
        private Guid _FertilizingUnitID = Guid.Empty;
        private Guid _FertilizingUnitTemplateID = Guid.Empty;
        private Guid _MachineControllerTypeID = Guid.Empty;
        private Guid _EquipmentID = Guid.Empty;
        private Guid _FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
        private string _MachineControllerName = "";
        private string _Manufacturer = "";
        private string _Model = "";
        private string _MeterType = "";
        private string _MeterBrand = "";
        private string _MeterModel = "";
        private string _ApplicatorType = "";
        private double _ApplicatorWidth = 0;
        private string _ApplicatorWidthUnit = "";
        /// <summary>
        /// Stored in SQLite as an integer, 1 for true and 0 for false.
        /// </summary>
        private bool _SectionalControl = false;
        private string _FertilizerOperation = "";

        /// <summary>
        /// Exposes the primary key to the BaseRow base class under a common name.
        /// </summary>
        public override Guid RowID()
        {
            return _FertilizingUnitID;
        }

        public Guid FertilizingUnitID { get { return _FertilizingUnitID; } set { _FertilizingUnitID = value; } }
        public Guid FertilizingUnitTemplateID { get { return _FertilizingUnitTemplateID; } set { _FertilizingUnitTemplateID = value; } }
        public string ApplicatorType { get { return _ApplicatorType; } set { _ApplicatorType = value; } }
        public string Manufacturer { get { return _Manufacturer; } set { _Manufacturer = value; } }
        public string Model { get { return _Model; } set { _Model = value; } }
        public string MeterType { get { return _MeterType; } set { _MeterType = value; } }
        public string MeterBrand { get { return _MeterBrand; } set { _MeterBrand = value; } }
        public string MeterModel { get { return _MeterModel; } set { _MeterModel = value; } }
        public double ApplicatorWidth { get { return _ApplicatorWidth; } set { _ApplicatorWidth = value; } }
        public bool SectionalControl { get { return _SectionalControl; } set { _SectionalControl = value; } }
        public string ApplicatorWidthUnit { get { return _ApplicatorWidthUnit; } set { _ApplicatorWidthUnit = value; } }
        public Guid MachineControllerTypeID { get { return _MachineControllerTypeID; } set { _MachineControllerTypeID = value; } }
        public string MachineControllerName { get { return _MachineControllerName; } set { _MachineControllerName = value; } }
        public string FertilizerOperation { get { return _FertilizerOperation; } set { _FertilizerOperation = value; } }
        public Guid EquipmentID { get { return _EquipmentID; } set { _EquipmentID = value; } }
        public Guid FertilizingUnitTemplateFertilizerMeterID { get { return _FertilizingUnitTemplateFertilizerMeterID; } set { _FertilizingUnitTemplateFertilizerMeterID = value; } }


        /// <summary>
        /// Creates an empty unit that only reaches the database when it is saved.
        /// </summary>
        public FertilizingUnit(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row at once. If the ID is empty or not found, the object is left cleared with
        /// an empty ID, so callers should check ExistsInDatabase.
        /// </summary>
        public FertilizingUnit(DBInfo dbinfo, Guid fertilizingunitID)
        {
            init();
            DBInfo = dbinfo;
            Load(fertilizingunitID);
        }
        /// <summary>
        /// Sets the inherited TableName and ObjectName. Both constructors call it before anything
        /// else.
        /// </summary>
        private void init()
        {
            TableName = "fertilizingunits";
            ObjectName = "fertilizingunit";
        }

        /// <summary>
        /// Re-reads the row for the current ID, which discards unsaved field changes. On failure
        /// the object is cleared, including its ID.
        /// </summary>
        public bool Reload()
        {
            return Load(_FertilizingUnitID);
        }
        private bool Load(Guid fertilizingunitID)
        {
            bool loaded = false;
            // An empty ID skips the query and falls through to ClearObject, so Load returns false.
            if (fertilizingunitID != Guid.Empty)
            {

                string query = "SELECT * FROM fertilizingunits WHERE fertilizingunitid=@fertilizingunitid";
                // Serializes this read with every other block here that locks the same
                // DatabaseLocker type.
                lock (typeof(DatabaseLocker))
                {

                    using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();

                        using (var cmd = new SQLiteCommand(query, con))
                        {
                            cmd.Parameters.AddWithValue("@fertilizingunitid", fertilizingunitID);
                            using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Only the first row is used. With no row, loaded stays false and
                                // the object is cleared below.
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    DataRow dr = dt.Rows[0];
                                    _FertilizingUnitID = fertilizingunitID;
                                    // These direct casts require the columns to hold non-NULL GUID
                                    // values; a DBNull value would throw here.
                                    _FertilizingUnitTemplateID = (Guid)dr["fertilizingunittemplateid"];
                                    _MachineControllerTypeID = (Guid)dr["machinecontrollertypeid"];
                                    _EquipmentID = (Guid)dr["equipmentid"];
                                    _FertilizingUnitTemplateFertilizerMeterID = (Guid)dr["fertilizingunittemplatefertilizermeterid"];
                                    _MachineControllerName = dr["machinecontrollername"].ToString();
                                    _ApplicatorType = dr["applicatortype"].ToString();
                                    _Manufacturer = dr["manufacturer"].ToString();
                                    _Model = dr["model"].ToString();
                                    _MeterType = dr["metertype"].ToString();
                                    _MeterBrand = dr["meterbrand"].ToString();
                                    _MeterModel = dr["metermodel"].ToString();
                                    // The width must come back as a double, and sectionalcontrol
                                    // and deleted as long (SQLite INTEGER), or these casts throw.
                                    _ApplicatorWidth = (double)dr["applicatorwidth"];
                                    _ApplicatorWidthUnit = dr["applicatorwidthunit"].ToString();
                                    // Any nonzero value means true. For example, 1 and 2 both give
                                    // true and only 0 gives false.
                                    _SectionalControl = (long)dr["sectionalcontrol"] == 0 ? false : true;
                                    _FertilizerOperation = dr["fertilizeroperation"].ToString();
                                    Deleted = ((long)dr["deleted"] != 0);

                                    ExistsInDatabase = true;
                                    loaded = true;
                                }
                            }
                        }

                        con.Close();
                    }
                }
            }
            // A failed or skipped load leaves no stale values behind, because ClearObject also
            // empties the ID.
            if (!loaded) { ClearObject(); }
            return loaded;
        }

        /// <summary>
        /// Returns every field to its constructor default and marks the object as not stored and
        /// not deleted.
        /// </summary>
        private void ClearObject()
        {
            _FertilizingUnitID = Guid.Empty;
            _FertilizingUnitTemplateID = Guid.Empty;
            _MachineControllerTypeID = Guid.Empty;
            _EquipmentID = Guid.Empty;
            _FertilizingUnitTemplateFertilizerMeterID = Guid.Empty;
            _MachineControllerName = "";
            _ApplicatorType = "";
            _Manufacturer = "";
            _Model = "";
            _MeterType = "";
            _MeterBrand = "";
            _MeterModel = "";
            _ApplicatorWidth = 0;
            _ApplicatorWidthUnit = "";
            _SectionalControl = false;
            _FertilizerOperation = "";
            ExistsInDatabase = false;
            Deleted = false;
        }

        /// <summary>
        /// Saves the unit and records a new revision first.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Saves without calling NewRevision.
        /// </summary>
        public void Save(Revision rev)
        {
            SaveObject(false);
        }
        /// <summary>
        /// Chooses between update and insert by looking the key up in the table, rather than by
        /// trusting ExistsInDatabase.
        /// </summary>
        public void SaveObject(bool AddRevision)
        {
            // A new unit gets its key here, before the existence check, so the check finds nothing
            // and the row is inserted.
            if (_FertilizingUnitID == Guid.Empty)
            {
                _FertilizingUnitID = Guid.NewGuid();
            }
            bool alreadyExists = false;
            // The lock covers only the check. UpdateSaved or InsertNew take it again for the write
            // itself.
            lock (typeof(DatabaseLocker))
            {
                string querycheck = "Select fertilizingunitid From fertilizingunits WHERE fertilizingunitid = @fertilizingunitid";

                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(querycheck, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunitid", _FertilizingUnitID);
                        using (var da = new SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            DataTable dt = new DataTable();
                            da.Fill(dt);
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                alreadyExists = true;

                            }
                        }
                    }
                    con.Close();
                }
            }
            if (alreadyExists)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Overwrites every column except the key, including deleted, so saving a deleted object
        /// keeps it soft-deleted.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // The revision is recorded before the row is written, and outside the lock.
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                string query = "UPDATE fertilizingunits SET fertilizingunittemplateid=@fertilizingunittemplateid,machinecontrollertypeid=@machinecontrollertypeid,equipmentid=@equipmentid,fertilizingunittemplatefertilizermeterid=@fertilizingunittemplatefertilizermeterid,machinecontrollername=@machinecontrollername,applicatortype=@applicatortype,manufacturer=@manufacturer,model=@model,metertype=@metertype,meterbrand=@meterbrand,metermodel=@metermodel,applicatorwidth=@applicatorwidth,applicatorwidthunit=@applicatorwidthunit,sectionalcontrol=@sectionalcontrol,fertilizeroperation=@fertilizeroperation,deleted=@deleted  WHERE fertilizingunitid=@fertilizingunitid;";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", _FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        cmd.Parameters.AddWithValue("@equipmentid", _EquipmentID);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", _FertilizingUnitTemplateFertilizerMeterID);
                        cmd.Parameters.AddWithValue("@machinecontrollername", _MachineControllerName);
                        cmd.Parameters.AddWithValue("@applicatortype", _ApplicatorType);
                        cmd.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        cmd.Parameters.AddWithValue("@model", _Model);
                        cmd.Parameters.AddWithValue("@metertype", _MeterType);
                        cmd.Parameters.AddWithValue("@meterbrand", _MeterBrand);
                        cmd.Parameters.AddWithValue("@metermodel", _MeterModel);
                        cmd.Parameters.AddWithValue("@applicatorwidth", _ApplicatorWidth);
                        cmd.Parameters.AddWithValue("@applicatorwidthunit", _ApplicatorWidthUnit);
                        cmd.Parameters.AddWithValue("@fertilizingunitid", _FertilizingUnitID);
                        // Booleans go to SQLite as 1 or 0, matching how Load reads them back.
                        long n = _SectionalControl ? 1 : 0;
                        cmd.Parameters.AddWithValue("@sectionalcontrol", n);
                        cmd.Parameters.AddWithValue("@fertilizeroperation", _FertilizerOperation);
                        long n2 = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", n2);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                ExistsInDatabase = true;
                // The event fires inside the lock, after the write. An exception from
                // ExecuteNonQuery skips both the event and the ExistsInDatabase update.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.FertilizingUnit_Changed(_FertilizingUnitID, _EquipmentID, CREventTypeVerb.Update); }
            }
        }

        /// <summary>
        /// Writes a new row with every column set. Parameters are bound by name, so their order
        /// need not match the column list.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {

                string query = "INSERT INTO fertilizingunits (fertilizingunitid,machinecontrollertypeid,equipmentid,fertilizingunittemplatefertilizermeterid,machinecontrollername,sectionalcontrol,fertilizingunittemplateid,applicatortype,manufacturer,model,metertype,meterbrand,metermodel,applicatorwidth,applicatorwidthunit,fertilizeroperation,deleted) VALUES (@fertilizingunitid,@machinecontrollertypeid,@equipmentid,@fertilizingunittemplatefertilizermeterid,@machinecontrollername,@sectionalcontrol,@fertilizingunittemplateid,@applicatortype,@manufacturer,@model,@metertype,@meterbrand,@metermodel,@applicatorwidth,@applicatorwidthunit,@fertilizeroperation,@deleted);";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", _FertilizingUnitTemplateID);
                        cmd.Parameters.AddWithValue("@machinecontrollertypeid", _MachineControllerTypeID);
                        cmd.Parameters.AddWithValue("@equipmentid", _EquipmentID);
                        cmd.Parameters.AddWithValue("@fertilizingunittemplatefertilizermeterid", _FertilizingUnitTemplateFertilizerMeterID);
                        cmd.Parameters.AddWithValue("@machinecontrollername", _MachineControllerName);
                        cmd.Parameters.AddWithValue("@applicatortype", _ApplicatorType);
                        cmd.Parameters.AddWithValue("@manufacturer", _Manufacturer);
                        cmd.Parameters.AddWithValue("@model", _Model);
                        cmd.Parameters.AddWithValue("@metertype", _MeterType);
                        cmd.Parameters.AddWithValue("@meterbrand", _MeterBrand);
                        cmd.Parameters.AddWithValue("@metermodel", _MeterModel);
                        cmd.Parameters.AddWithValue("@applicatorwidth", _ApplicatorWidth);
                        cmd.Parameters.AddWithValue("@applicatorwidthunit", _ApplicatorWidthUnit);
                        cmd.Parameters.AddWithValue("@fertilizingunitid", _FertilizingUnitID);
                        long n = _SectionalControl ? 1 : 0;
                        cmd.Parameters.AddWithValue("@sectionalcontrol", n);
                        cmd.Parameters.AddWithValue("@fertilizeroperation", _FertilizerOperation);
                        long n2 = Deleted ? 1 : 0;
                        cmd.Parameters.AddWithValue("@deleted", n2); ;
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                }
                ExistsInDatabase = true;
                // Announces the new row with the Create verb, passing the unit ID and its
                // equipment ID.
                if (DBInfo.CREventSource != null) { DBInfo.CREventSource.FertilizingUnit_Changed(_FertilizingUnitID, _EquipmentID, CREventTypeVerb.Create); }
            }
        }

        /// <summary>
        /// Soft-deletes the unit and records a deleted revision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Marks the row with deleted = 1 instead of removing it, so it can still be loaded by ID.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            // The IDs are copied first because ClearObject below empties them, and the Destroy
            // event still needs them.
            var deletedID = _FertilizingUnitID;
            var equipmentID = _EquipmentID;
            lock (typeof(DatabaseLocker))
            {



                string query = "Update fertilizingunits set deleted = 1 WHERE fertilizingunitid=@fertilizingunitid";
                using (SQLiteConnection con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(query, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@fertilizingunitid", _FertilizingUnitID);
                        cmd.ExecuteNonQuery();
                        // After clearing, the object holds an empty ID and default fields. Only
                        // Deleted is set back to true below.
                        ClearObject();
                    }
                    con.Close();
                }
            }
            Deleted = true;
            // Uses the copied IDs, since the fields were cleared above.
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.FertilizingUnit_Changed(deletedID, equipmentID, CREventTypeVerb.Destroy); }
        }


        /// <summary>
        /// Gets the configs from FertilizingUnit_Manager for this unit and returns them as a new
        /// list typed by interface.
        /// </summary>
        public List<IFertilizingUnitConfig> IFertilizingUnitConfigs()
        {
            return FertilizingUnit_Manager.FertilizingUnitConfigs(this).Cast<IFertilizingUnitConfig>().ToList<IFertilizingUnitConfig>();
        }
    }
}
