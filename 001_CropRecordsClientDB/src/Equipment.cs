/*
 * Maps one row of the SQLite "equipment" table onto an object and writes it back. Load reads the
 * row with a matching id into the properties. Save first queries for the id and then runs either
 * an UPDATE or an INSERT. Delete marks the row as deleted instead of removing it. Each database
 * step takes a lock on typeof(DatabaseLocker), opens its own connection from
 * DBInfo.ConnectionString, and after each write the change is reported to DBInfo.CREventSource
 * when one is set, so DBInfo must be assigned before any load, save or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using System.Data.SQLite;
using System.Data.Common;
using System.Data;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A row object for the equipment table, exposed through IEquipment. The bool properties Active
    /// and Deleted are stored as 0/1 integer columns, while every other field except MfgYear is
    /// kept as free text.
    /// </summary>
    public class Equipment : BaseRow, CropRecordsPCL.Models.IEquipment
    {

        /// <summary>
        /// The row key reported through the BaseRow override is EquipmentID, so it changes whenever
        /// Load, ClearObject or the first save changes that property.
        /// </summary>
        public override Guid RowID() { return EquipmentID; }

        /// <summary>
        /// Guid.Empty means the object has no key yet. Load treats it as nothing to fetch, and
        /// SaveObject replaces it with a fresh Guid before writing.
        /// </summary>
        public Guid EquipmentID { get; set; } = Guid.Empty;
        /// <summary>
        /// Text fields start as "" and Load fills them with ToString() of the column value, so a
        /// NULL column also reads back as "" because DBNull.ToString returns an empty string.
        /// </summary>
        public string EquipmentName { get; set; } = "";
        public string Description { get; set; } = "";
        public string EquipmentType { get; set; } = "";
        /// <summary>
        /// Filled by int.TryParse in Load, so a NULL or non-numeric mfgyear column loads as 0
        /// instead of throwing.
        /// </summary>
        public int MfgYear { get; set; }
        public string Manufacturer { get; set; } = "";
        public string Model { get; set; } = "";
        public string SerialNumber { get; set; } = "";
        public string Engine { get; set; } = "";
        public string Transmission { get; set; } = "";
        public string Tires { get; set; } = "";
        public string EngineOil { get; set; } = "";
        public string TransmissionFluid { get; set; } = "";
        public string Notes { get; set; } = "";
        public string PlateNumber { get; set; } = "";
        public string Condition { get; set; } = "";
        public string EngineSize { get; set; } = "";
        public string Ownership { get; set; } = "";
        public string Fuel { get; set; } = "";
        public string Coolant { get; set; } = "";
        /// <summary>
        /// Defaults to true here and in ClearObject. Load sets it from the active column, where any
        /// nonzero value counts as true.
        /// </summary>
        public bool Active { get; set; } = true;
        public string Meter1 { get; set; } = "";
        public string Meter2 { get; set; } = "";
        public string VIN { get; set; } = "";
        public string Category { get; set; } = "";
        public string OilFilter { get; set; } = "";
        public string AirFilter { get; set; } = "";
        public string FuelFilter { get; set; } = "";
        public string Weight { get; set; } = "";
        public string Length { get; set; } = "";
        public string Width { get; set; } = "";
        public string Height { get; set; } = "";
        public string WheelBase { get; set; } = "";
        public string Axles { get; set; } = "";

        /// <summary>
        /// Sets the table names and connection info but reads nothing, so the object keeps its
        /// defaults and has no id until the first save.
        /// </summary>
        public Equipment(DBInfo dbinfo)
        {
            init();
            DBInfo = dbinfo;
        }
        /// <summary>
        /// Loads the row at once. If the id is not in the table, the object ends up cleared but
        /// still holding that id, so a later Save inserts a row under exactly that Guid.
        /// </summary>
        public Equipment(DBInfo dbinfo, Guid EquipmentID) {
            init();
            DBInfo = dbinfo;
            Load(EquipmentID);
        }
        /// <summary>
        /// Both names are set on the base members before DBInfo is assigned, and each constructor
        /// calls this first.
        /// </summary>
        private void init()
        {
            TableName = "equipment";
            ObjectName = "equipment";
        }

        /// <summary>
        /// Re-reads the row for the current EquipmentID, discarding unsaved edits. If the row no
        /// longer exists, the fields are reset the same way Load does on a miss.
        /// </summary>
        public bool Reload() {
            return Load(EquipmentID);
        }


        /// <summary>
        /// Returns true only when a row was read. On any other path the object is cleared and
        /// EquipmentID is set to the requested id, even when that id is Guid.Empty.
        /// </summary>
        public bool Load(Guid EquipmentIDToLoad) {
            var found = false;
            // An empty id skips the query entirely and falls through to the not-found reset below.
            if (EquipmentIDToLoad != System.Guid.Empty)
            {
                var SQL = "SELECT * FROM equipment WHERE equipmentid=@equipmentid";
                // Serializes this query with every other load, save and delete in the process that
                // locks the same type object.
                lock (typeof(DatabaseLocker))
                {
                    using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                    {
                        con.Open();
                        using (var cmd = new SQLiteCommand(SQL, con))
                        {
                            // The id is bound as a parameter rather than concatenated, so the Guid
                            // is passed to the provider as a value.
                            cmd.Parameters.AddWithValue("@equipmentid", EquipmentIDToLoad);
                            using (var sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                            {
                                var dt = new DataTable();
                                sda.Fill(dt);
                                // Only the first matching row is used; equipmentid is expected to
                                // identify one row.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    var row = dt.Rows[0];
                                    // The key comes from the argument, not from the row, so the
                                    // property keeps the exact Guid the caller passed.
                                    this.EquipmentID = EquipmentIDToLoad;
                                    this.EquipmentName = row["equipmentname"].ToString();
                                    this.Description = row["description"].ToString();
                                    this.EquipmentType = row["equipmenttype"].ToString();
                                    // i stays 0 when parsing fails: a column holding "1998" gives
                                    // 1998, while "" or "n/a" gives 0.
                                    int i = 0;
                                    int.TryParse(row["mfgyear"].ToString(), out i);
                                    this.MfgYear = i;
                                    this.Manufacturer = row["manufacturer"].ToString();
                                    this.Model = row["model"].ToString();
                                    this.SerialNumber = row["serialnumber"].ToString();
                                    this.Engine = row["engine"].ToString();
                                    this.Transmission = row["transmission"].ToString();
                                    this.Tires = row["tires"].ToString();
                                    this.EngineOil = row["engineoil"].ToString();
                                    this.TransmissionFluid = row["transmissionfluid"].ToString();
                                    this.Notes = row["notes"].ToString();
                                    this.PlateNumber = row["platenumber"].ToString();
                                    this.Condition = row["condition"].ToString();
                                    this.EngineSize = row["enginesize"].ToString();
                                    this.Ownership = row["ownership"].ToString();
                                    this.Fuel = row["fuel"].ToString();
                                    this.Coolant = row["coolant"].ToString();
                                    // The cast needs the active column to hold an integer, which
                                    // SQLite returns as long. For example, 0 gives false, and both
                                    // 1 and 2 give true.
                                    var i2 = (long)row["active"];
                                    this.Active = i2 == 0 ? false : true;
                                    this.Meter1 = row["meter1"].ToString();
                                    this.Meter2 = row["meter2"].ToString();
                                    this.VIN = row["vin"].ToString();
                                    this.Category = row["category"].ToString();
                                    this.OilFilter = row["oilfilter"].ToString();
                                    this.AirFilter = row["airfilter"].ToString();
                                    this.FuelFilter = row["fuelfilter"].ToString();
                                    this.Weight = row["weight"].ToString();
                                    this.Length = row["length"].ToString();
                                    this.Width = row["width"].ToString();
                                    this.Height = row["height"].ToString();
                                    this.WheelBase = row["wheelbase"].ToString();
                                    this.Axles = row["axles"].ToString();
                                    // Same conversion for the soft-delete flag that Delete sets to
                                    // 1.
                                    var i1 = (long)row["deleted"];
                                    this.Deleted = i1 == 0 ? false : true;
                                    // Marks the object as backed by a stored row, which only
                                    // happens on a successful read here or after an insert or
                                    // update.
                                    this.ExistsInDatabase = true;
                                    found = true;
                                }
                            }
                        }
                        con.Close();
                    }
                }
            }
            // On a miss the fields are reset but the requested id is restored, so the object stays
            // addressed to that key.
            if (!found) { ClearObject(); this.EquipmentID = EquipmentIDToLoad; }
            return found;
        }

        /// <summary>
        /// Resets every property to the same values the initializers give, including Active = true
        /// and Deleted = false, and also empties EquipmentID. ExistsInDatabase is left as it was.
        /// </summary>
        private void ClearObject()
        {
            this.EquipmentID = System.Guid.Empty;
            this.EquipmentName = "";
            this.Description = "";
            this.EquipmentType = "";
            this.MfgYear = 0;
            this.Manufacturer = "";
            this.Model = "";
            this.SerialNumber = "";
            this.Engine = "";
            this.Transmission = "";
            this.Tires = "";
            this.EngineOil = "";
            this.TransmissionFluid = "";
            this.Notes = "";
            this.PlateNumber = "";
            this.Condition = "";
            this.EngineSize = "";
            this.Ownership = "";
            this.Fuel = "";
            this.Coolant = "";
            this.Active = true;
            this.Meter1 = "";
            this.Meter2 = "";
            this.VIN = "";
            this.Category = "";
            this.OilFilter = "";
            this.AirFilter = "";
            this.FuelFilter = "";
            this.Weight = "";
            this.Length = "";
            this.Width = "";
            this.Height = "";
            this.WheelBase = "";
            this.Axles = "";
            this.Deleted = false;
        }

        /// <summary>
        /// Writes the row without calling NewRevision, unlike the parameterless Save. The
        /// insert-or-update choice is otherwise the same.
        /// </summary>
        public void Save(Revision revision)
        {
            SaveObject(false);
        }

        /// <summary>
        /// The usual save path: NewRevision is called before the INSERT or UPDATE runs.
        /// </summary>
        public void Save()
        {
            SaveObject(true);
        }
        /// <summary>
        /// Makes sure the object has an id, checks under the lock whether that id is already
        /// stored, then releases the lock. After that it calls the update or insert method, which
        /// takes the lock again for the write.
        /// </summary>
        private void SaveObject(bool AddRevision)
        {
            // A new object gets its key here, so its first save is always an insert and later
            // saves find the row and update it.
            if (this.EquipmentID == Guid.Empty) { this.EquipmentID = Guid.NewGuid(); }
            var UpdateExisting = false;
            lock (typeof(DatabaseLocker))
            {
                var SQLCheck = "Select equipmentid From equipment WHERE equipmentid = @equipmentid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(SQLCheck, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        using (var sda = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, TimingLogger))
                        {
                            var dt = new DataTable();
                            sda.Fill(dt); // fills the datatable
                            // Any returned row means the key exists. An empty result leaves
                            // UpdateExisting false, which leads to an insert.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                // we found this Guid, update it instead of insert
                                UpdateExisting = true;
                            }
                        }
                    }
                    con.Close();
                }
            }
            if (UpdateExisting)
            {
                UpdateSaved(AddRevision);
            }
            else
            {
                InsertNew(AddRevision);
            }
        }

        /// <summary>
        /// Overwrites every column of the stored row, including deleted, with the current property
        /// values. It then fires an Update event once the lock is released.
        /// </summary>
        private void UpdateSaved(bool AddRevision)
        {
            // NewRevision runs before the UPDATE, while the properties already hold the new values
            // but the row still holds the old ones.
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                var SQL = "UPDATE equipment SET equipmentname=@equipmentname,description=@description,equipmenttype=@equipmenttype,mfgyear=@mfgyear,manufacturer=@manufacturer,model=@model,serialnumber=@serialnumber,engine=@engine,transmission=@transmission,tires=@tires,engineoil=@engineoil,transmissionfluid=@transmissionfluid,notes=@notes,platenumber=@platenumber,condition=@condition,enginesize=@enginesize,ownership=@ownership,fuel=@fuel,coolant=@coolant,active=@active,meter1=@meter1,meter2=@meter2,vin=@vin,category=@category,oilfilter=@oilfilter,airfilter=@airfilter,fuelfilter=@fuelfilter,weight=@weight,length=@length,width=@width,height=@height,wheelbase=@wheelbase,axles=@axles,deleted=@deleted WHERE equipmentid=@equipmentid;";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open(); using (var cmd = new SQLiteCommand(SQL, con))
                    {
                        cmd.Parameters.AddWithValue("@equipmentname", EquipmentName);cmd.Parameters.AddWithValue("@description", Description);cmd.Parameters.AddWithValue("@equipmenttype", EquipmentType);cmd.Parameters.AddWithValue("@mfgyear", MfgYear);cmd.Parameters.AddWithValue("@manufacturer", Manufacturer);cmd.Parameters.AddWithValue("@model", Model);cmd.Parameters.AddWithValue("@serialnumber", SerialNumber);cmd.Parameters.AddWithValue("@engine", Engine);cmd.Parameters.AddWithValue("@transmission", Transmission);cmd.Parameters.AddWithValue("@tires", Tires);cmd.Parameters.AddWithValue("@engineoil", EngineOil);cmd.Parameters.AddWithValue("@transmissionfluid", TransmissionFluid);cmd.Parameters.AddWithValue("@notes", Notes);cmd.Parameters.AddWithValue("@platenumber", PlateNumber);cmd.Parameters.AddWithValue("@condition", Condition);cmd.Parameters.AddWithValue("@enginesize", EngineSize);cmd.Parameters.AddWithValue("@ownership", Ownership);cmd.Parameters.AddWithValue("@fuel", Fuel);cmd.Parameters.AddWithValue("@coolant", Coolant);
                        // Stored as 1 or 0 so that Load's nonzero test reads the same value back.
                        long i2 = this.Active == false ? 0 : 1; cmd.Parameters.AddWithValue("@active", i2);
                        cmd.Parameters.AddWithValue("@meter1", Meter1);
                        cmd.Parameters.AddWithValue("@meter2", Meter2);
                        cmd.Parameters.AddWithValue("@vin", VIN);
                        cmd.Parameters.AddWithValue("@category", Category);
                        cmd.Parameters.AddWithValue("@oilfilter", OilFilter);
                        cmd.Parameters.AddWithValue("@airfilter", AirFilter);
                        cmd.Parameters.AddWithValue("@fuelfilter", FuelFilter);
                        cmd.Parameters.AddWithValue("@weight", Weight);
                        cmd.Parameters.AddWithValue("@length", Length);
                        cmd.Parameters.AddWithValue("@width", Width);
                        cmd.Parameters.AddWithValue("@height", Height);
                        cmd.Parameters.AddWithValue("@wheelbase", WheelBase);
                        cmd.Parameters.AddWithValue("@axles", Axles);
                        cmd.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        // Deleted is written as well, so saving an object with Deleted = false
                        // turns a soft-deleted row back into a live one.
                        long i1 = this.Deleted == false ? 0 : 1; cmd.Parameters.AddWithValue("@deleted", i1);
                        cmd.ExecuteNonQuery();
                    } con.Close();
                }
                // Set only after ExecuteNonQuery returns. If the command throws, the flag and the
                // event below are both skipped.
                ExistsInDatabase = true;
            }
            // Raised outside the lock, so a handler that loads rows through this class does not
            // run while the lock is held.
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Equipment_Changed(EquipmentID, CREventTypeVerb.Update); }
        }

        /// <summary>
        /// Inserts the same set of columns that UpdateSaved writes. Parameters bind by name, so
        /// their order in the calls below does not need to match the column list.
        /// </summary>
        private void InsertNew(bool AddRevision)
        {
            if (AddRevision) { NewRevision(); }
            lock (typeof(DatabaseLocker))
            {
                var SQL = "INSERT INTO equipment (equipmentid,deleted,equipmentname,description,equipmenttype,mfgyear,manufacturer,model,serialnumber,engine,transmission,tires,engineoil,transmissionfluid,notes,platenumber,condition,enginesize,ownership,fuel,coolant,active,meter1,meter2,vin,category,oilfilter,airfilter,fuelfilter,weight,length,width,height,wheelbase,axles) VALUES (@equipmentid,@deleted,@equipmentname,@description,@equipmenttype,@mfgyear,@manufacturer,@model,@serialnumber,@engine,@transmission,@tires,@engineoil,@transmissionfluid,@notes,@platenumber,@condition,@enginesize,@ownership,@fuel,@coolant,@active,@meter1,@meter2,@vin,@category,@oilfilter,@airfilter,@fuelfilter,@weight,@length,@width,@height,@wheelbase,@axles);";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    con.Open(); using (var cmd = new SQLiteCommand(SQL, con))
                    {
                        cmd.Parameters.AddWithValue("@equipmentname", EquipmentName);cmd.Parameters.AddWithValue("@description", Description);cmd.Parameters.AddWithValue("@equipmenttype", EquipmentType);cmd.Parameters.AddWithValue("@mfgyear", MfgYear);cmd.Parameters.AddWithValue("@manufacturer", Manufacturer);cmd.Parameters.AddWithValue("@model", Model);cmd.Parameters.AddWithValue("@serialnumber", SerialNumber);cmd.Parameters.AddWithValue("@engine", Engine);cmd.Parameters.AddWithValue("@transmission", Transmission);cmd.Parameters.AddWithValue("@tires", Tires);cmd.Parameters.AddWithValue("@engineoil", EngineOil);cmd.Parameters.AddWithValue("@transmissionfluid", TransmissionFluid);cmd.Parameters.AddWithValue("@notes", Notes);cmd.Parameters.AddWithValue("@platenumber", PlateNumber);cmd.Parameters.AddWithValue("@condition", Condition);cmd.Parameters.AddWithValue("@enginesize", EngineSize);cmd.Parameters.AddWithValue("@ownership", Ownership);cmd.Parameters.AddWithValue("@fuel", Fuel);cmd.Parameters.AddWithValue("@coolant", Coolant);
                        long i2 = this.Active == false ? 0 : 1; cmd.Parameters.AddWithValue("@active", i2);
                        cmd.Parameters.AddWithValue("@meter1", Meter1);
                        cmd.Parameters.AddWithValue("@meter2", Meter2);
                        cmd.Parameters.AddWithValue("@vin", VIN);
                        cmd.Parameters.AddWithValue("@category", Category);
                        cmd.Parameters.AddWithValue("@oilfilter", OilFilter);
                        cmd.Parameters.AddWithValue("@airfilter", AirFilter);
                        cmd.Parameters.AddWithValue("@fuelfilter", FuelFilter);
                        cmd.Parameters.AddWithValue("@weight", Weight);
                        cmd.Parameters.AddWithValue("@length", Length);
                        cmd.Parameters.AddWithValue("@width", Width);
                        cmd.Parameters.AddWithValue("@height", Height);
                        cmd.Parameters.AddWithValue("@wheelbase", WheelBase);
                        cmd.Parameters.AddWithValue("@axles", Axles);
                        cmd.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        long i1 = this.Deleted == false ? 0 : 1; cmd.Parameters.AddWithValue("@deleted", i1);
                        cmd.ExecuteNonQuery();
                    } con.Close();
                }
                // After the insert, a later Save on this object finds the row and takes the update
                // path.
                ExistsInDatabase = true;
            }
            // Reported as Create, which lets listeners tell a first save apart from the Update
            // raised by UpdateSaved.
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Equipment_Changed(EquipmentID, CREventTypeVerb.Create); }
        }
        /// <summary>
        /// Deletes with a revision recorded first through NewDeletedRevision.
        /// </summary>
        public void Delete()
        {
            Delete(true);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with deleted = 1, and this object is cleared.
        /// </summary>
        public void Delete(bool AddRevision)
        {
            if (AddRevision) { NewDeletedRevision(); }
            // The id is copied first because ClearObject below sets EquipmentID to Guid.Empty, and
            // the event must still name the deleted row.
            var destroyedid = EquipmentID;
            lock (typeof(DatabaseLocker))
            {
                var SQL = "Update equipment set deleted = 1 WHERE equipmentid=@equipmentid";
                using (var con = new SQLiteConnection(DBInfo.ConnectionString))
                {
                    using (var cmd = new SQLiteCommand(SQL, con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@equipmentid", EquipmentID);
                        cmd.ExecuteNonQuery();
                        // After this, EquipmentID is empty. If Save were called next, it would
                        // generate a new Guid and insert a fresh row instead of touching the
                        // deleted one.
                        ClearObject();
                    }
                    con.Close();
                }
            }
            // Set after ClearObject, which had reset it to false, so the cleared object still
            // reads as deleted.
            Deleted = true;
            if (DBInfo.CREventSource != null) { DBInfo.CREventSource.Equipment_Changed(destroyedid, CREventTypeVerb.Destroy); }
        }

        /// <summary>
        /// Each child list is fetched by Equipment_Manager for this object and cast to its
        /// interface type, so each call builds a new List.
        /// </summary>
        public List<IFertilizingUnit> IFertilizingUnits() { return Equipment_Manager.FertilizingUnits(this).Cast<IFertilizingUnit>().ToList(); }

        public List<IAirCart> IAirCarts() { return Equipment_Manager.AirCarts(this).Cast<IAirCart>().ToList(); }

        public List<IAirDrill> IAirDrills() { return Equipment_Manager.AirDrills(this).Cast<IAirDrill>().ToList(); }
    }
}
