/*
 * Moves equipment records between SQLite, sync payloads and a batched write path.
 * Equipment_FastUpdate holds a flat copy of one equipment row and writes it with a parameterised
 * INSERT OR REPLACE through a command wrapper whose Cmd1 command can be reused across rows.
 * Equipment_Manager adds extension methods on Equipment that find child rows by equipmentid: they
 * first collect the ids on a short-lived connection, then build each child object from its id
 * after that connection is closed. Equipment_Sync turns a stored Equipment into an
 * Obj_Equipment_V1 for outgoing revisions. Incoming revisions go from Obj_Equipment_Factory to
 * Obj_Equipment_V1_Factory, which either saves an Equipment at once or queues an
 * Equipment_FastUpdate and its revision row on the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB;

/// <summary>
/// A plain row holding one value per equipment column, written by FastInsert2. Each string field
/// starts as "", so a field the sync payload never sets is written as an empty string rather than
/// NULL. Active starts true, Deleted starts false and MfgYear starts at 0.
/// </summary>
public class Equipment_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
{
    /// <summary>
    /// The primary identity of the row. It is written as the first parameter and also exposed as
    /// UniqueRowID, so both stay in step automatically.
    /// </summary>
    public Guid EquipmentID = Guid.Empty;
    public string EquipmentName = "";
    public string Description = "";
    public string EquipmentType = "";
    public int MfgYear;
    public string Manufacturer = "";
    public string Model = "";
    public string SerialNumber = "";
    public string Engine = "";
    public string Transmission = "";
    public string Tires = "";
    public string EngineOil = "";
    public string TransmissionFluid = "";
    public string Notes = "";
    public string PlateNumber = "";
    public string Condition = "";
    public string EngineSize = "";
    public string Ownership = "";
    public string Fuel = "";
    public string Coolant = "";
    /// <summary>
    /// Defaults to true, so a row built without setting Active is stored as active (1).
    /// </summary>
    public bool Active = true;
    public string Meter1 = "";
    public string Meter2 = "";
    public string VIN = "";
    public string Category = "";
    public string OilFilter = "";
    public string AirFilter = "";
    public string FuelFilter = "";
    public string Weight = "";
    public string Length = "";
    public string Width = "";
    public string Height = "";
    public string WheelBase = "";
    public string Axles = "";
    /// <summary>
    /// Not sent in the sync payload; the factory sets it from revision.Deleted.
    /// </summary>
    public bool Deleted;


    /// <summary>
    /// The identity that the IBaseRow_FastUpdate interface exposes. It returns EquipmentID, so
    /// changing the id changes this value too.
    /// </summary>
    public Guid UniqueRowID => EquipmentID;

    /// <summary>
    /// Defaults to "equipment". CompareTo and ToDatabaseRevisionFast read it. The INSERT text below
    /// names the equipment table literally, so setting TableName does not change which table
    /// FastInsert2 writes to.
    /// </summary>
    private string _TableName = "equipment";

    public string TableName
    {
        get => _TableName;
        set => _TableName = value;
    }

    /// <summary>
    /// Writes this row with the wrapper's Cmd1. The wrapper must be a CommandWrapperSQLite, or the
    /// cast throws InvalidCastException. When ReuseCommand is false, it builds a new command
    /// holding the SQL and 35 named parameters. When it is true, it keeps the existing Cmd1 and
    /// only sets new values. So the first call on a wrapper must pass false, and reuse is only
    /// valid while Cmd1 still holds this equipment layout. If Cmd1 is null, reuse fails when the
    /// first value is set.
    /// </summary>
    public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
    {
        var cmdw = (CommandWrapperSQLite)commandWrapper;
        // On the reuse path this is the command the method runs, so it must already have its text
        // and parameters.
        var cmd = cmdw.Cmd1;

        if (!ReuseCommand)
        {
            // The old command is disposed before it is replaced, so the wrapper holds only one
            // live command at a time.
            if (cmdw.Cmd1 == null)
                cmdw.Cmd1 = cmdw.Connection.CreateCommand();
            else
            {
                cmdw.Cmd1.Dispose();

                cmdw.Cmd1 = cmdw.Connection.CreateCommand();
            }

            // Reads Cmd1 again because the branch above replaced it; the earlier copy would point
            // at the disposed or missing command.
            cmd = cmdw.Cmd1;

            cmd.Parameters.Clear();

            // INSERT OR REPLACE makes SQLite delete any existing row that conflicts on a unique
            // key and insert this one, so applying the same revision twice leaves one row with the
            // latest values. The column order here has to match the order of parameters added
            // below, because values are later set by position, not by name.
            var cmdText =
                "INSERT OR REPLACE INTO equipment (" +
                "equipmentid" + "," +
                "deleted" + "," +
                "equipmentname" + "," +
                "description" + "," +
                "equipmenttype" + "," +
                "mfgyear" + "," +
                "manufacturer" + "," +
                "model" + "," +
                "serialnumber" + "," +
                "engine" + "," +
                "transmission" + "," +
                "tires" + "," +
                "engineoil" + "," +
                "transmissionfluid" + "," +
                "notes" + "," +
                "platenumber" + "," +
                "condition" + "," +
                "enginesize" + "," +
                "ownership" + "," +
                "fuel" + "," +
                "coolant" + "," +
                "active" + "," +
                "meter1" + "," +
                "meter2" + "," +
                "vin" + "," +
                "category" + "," +
                "oilfilter" + "," +
                "airfilter" + "," +
                "fuelfilter" + "," +
                "weight" + "," +
                "length" + "," +
                "width" + "," +
                "height" + "," +
                "wheelbase" + "," +
                "axles" +
                ") " +
                "VALUES (" +
                "@equipmentid" + "," +
                "@deleted" + "," +
                "@equipmentname" + "," +
                "@description" + "," +
                "@equipmenttype" + "," +
                "@mfgyear" + "," +
                "@manufacturer" + "," +
                "@model" + "," +
                "@serialnumber" + "," +
                "@engine" + "," +
                "@transmission" + "," +
                "@tires" + "," +
                "@engineoil" + "," +
                "@transmissionfluid" + "," +
                "@notes" + "," +
                "@platenumber" + "," +
                "@condition" + "," +
                "@enginesize" + "," +
                "@ownership" + "," +
                "@fuel" + "," +
                "@coolant" + "," +
                "@active" + "," +
                "@meter1" + "," +
                "@meter2" + "," +
                "@vin" + "," +
                "@category" + "," +
                "@oilfilter" + "," +
                "@airfilter" + "," +
                "@fuelfilter" + "," +
                "@weight" + "," +
                "@length" + "," +
                "@width" + "," +
                "@height" + "," +
                "@wheelbase" + "," +
                "@axles" +
                ");";

            // Only the non-reuse path sets the text. A reused command keeps the text from the call
            // that built it.
            cmd.CommandText = cmdText;

            // One parameter is made per column. Their names must match the @ placeholders in the
            // VALUES list, or SQLite reports a missing parameter.
            var paramEquipmentID = cmd.CreateParameter();
            var paramDeleted = cmd.CreateParameter();
            var paramEquipmentName = cmd.CreateParameter();
            var paramDescription = cmd.CreateParameter();
            var paramEquipmentType = cmd.CreateParameter();
            var paramMfgYear = cmd.CreateParameter();
            var paramManufacturer = cmd.CreateParameter();
            var paramModel = cmd.CreateParameter();
            var paramSerialNumber = cmd.CreateParameter();
            var paramEngine = cmd.CreateParameter();
            var paramTransmission = cmd.CreateParameter();
            var paramTires = cmd.CreateParameter();
            var paramEngineOil = cmd.CreateParameter();
            var paramTransmissionFluid = cmd.CreateParameter();
            var paramNotes = cmd.CreateParameter();
            var paramPlateNumber = cmd.CreateParameter();
            var paramCondition = cmd.CreateParameter();
            var paramEngineSize = cmd.CreateParameter();
            var paramOwnership = cmd.CreateParameter();
            var paramFuel = cmd.CreateParameter();
            var paramCoolant = cmd.CreateParameter();
            var paramActive = cmd.CreateParameter();
            var paramMeter1 = cmd.CreateParameter();
            var paramMeter2 = cmd.CreateParameter();
            var paramVIN = cmd.CreateParameter();
            var paramCategory = cmd.CreateParameter();
            var paramOilFilter = cmd.CreateParameter();
            var paramAirFilter = cmd.CreateParameter();
            var paramFuelFilter = cmd.CreateParameter();
            var paramWeight = cmd.CreateParameter();
            var paramLength = cmd.CreateParameter();
            var paramWidth = cmd.CreateParameter();
            var paramHeight = cmd.CreateParameter();
            var paramWheelBase = cmd.CreateParameter();
            var paramAxles = cmd.CreateParameter();

            // Each name pairs a parameter with its placeholder. The positional indexes below still
            // depend on the order in which the parameters are added, not on these names.
            paramEquipmentID.ParameterName = "@equipmentid";
            paramDeleted.ParameterName = "@deleted";
            paramEquipmentName.ParameterName = "@equipmentname";
            paramDescription.ParameterName = "@description";
            paramEquipmentType.ParameterName = "@equipmenttype";
            paramMfgYear.ParameterName = "@mfgyear";
            paramManufacturer.ParameterName = "@manufacturer";
            paramModel.ParameterName = "@model";
            paramSerialNumber.ParameterName = "@serialnumber";
            paramEngine.ParameterName = "@engine";
            paramTransmission.ParameterName = "@transmission";
            paramTires.ParameterName = "@tires";
            paramEngineOil.ParameterName = "@engineoil";
            paramTransmissionFluid.ParameterName = "@transmissionfluid";
            paramNotes.ParameterName = "@notes";
            paramPlateNumber.ParameterName = "@platenumber";
            paramCondition.ParameterName = "@condition";
            paramEngineSize.ParameterName = "@enginesize";
            paramOwnership.ParameterName = "@ownership";
            paramFuel.ParameterName = "@fuel";
            paramCoolant.ParameterName = "@coolant";
            paramActive.ParameterName = "@active";
            paramMeter1.ParameterName = "@meter1";
            paramMeter2.ParameterName = "@meter2";
            paramVIN.ParameterName = "@vin";
            paramCategory.ParameterName = "@category";
            paramOilFilter.ParameterName = "@oilfilter";
            paramAirFilter.ParameterName = "@airfilter";
            paramFuelFilter.ParameterName = "@fuelfilter";
            paramWeight.ParameterName = "@weight";
            paramLength.ParameterName = "@length";
            paramWidth.ParameterName = "@width";
            paramHeight.ParameterName = "@height";
            paramWheelBase.ParameterName = "@wheelbase";
            paramAxles.ParameterName = "@axles";

            // The add order fixes indexes 0 to 34. To add a column, put it in the same place in
            // the column list, the VALUES list, the create, name and add steps, and the value
            // assignments. For example, equipmentname is third everywhere and so is Parameters[2].
            cmd.Parameters.Add(paramEquipmentID);
            cmd.Parameters.Add(paramDeleted);
            cmd.Parameters.Add(paramEquipmentName);
            cmd.Parameters.Add(paramDescription);
            cmd.Parameters.Add(paramEquipmentType);
            cmd.Parameters.Add(paramMfgYear);
            cmd.Parameters.Add(paramManufacturer);
            cmd.Parameters.Add(paramModel);
            cmd.Parameters.Add(paramSerialNumber);
            cmd.Parameters.Add(paramEngine);
            cmd.Parameters.Add(paramTransmission);
            cmd.Parameters.Add(paramTires);
            cmd.Parameters.Add(paramEngineOil);
            cmd.Parameters.Add(paramTransmissionFluid);
            cmd.Parameters.Add(paramNotes);
            cmd.Parameters.Add(paramPlateNumber);
            cmd.Parameters.Add(paramCondition);
            cmd.Parameters.Add(paramEngineSize);
            cmd.Parameters.Add(paramOwnership);
            cmd.Parameters.Add(paramFuel);
            cmd.Parameters.Add(paramCoolant);
            cmd.Parameters.Add(paramActive);
            cmd.Parameters.Add(paramMeter1);
            cmd.Parameters.Add(paramMeter2);
            cmd.Parameters.Add(paramVIN);
            cmd.Parameters.Add(paramCategory);
            cmd.Parameters.Add(paramOilFilter);
            cmd.Parameters.Add(paramAirFilter);
            cmd.Parameters.Add(paramFuelFilter);
            cmd.Parameters.Add(paramWeight);
            cmd.Parameters.Add(paramLength);
            cmd.Parameters.Add(paramWidth);
            cmd.Parameters.Add(paramHeight);
            cmd.Parameters.Add(paramWheelBase);
            cmd.Parameters.Add(paramAxles);

        }

        // Values are set on every call, including reuse, so consecutive rows differ only in values
        // and the SQL is not rebuilt.
        cmd.Parameters[0].Value = this.EquipmentID;

        // Booleans are stored as Int64 1 or 0. For example, Deleted = true binds 1 to @deleted.
        var int64Val = (Int64)(Deleted == true ? 1 : 0);
        cmd.Parameters[1].Value = int64Val;
        cmd.Parameters[2].Value = this.EquipmentName;
        cmd.Parameters[3].Value = this.Description;
        cmd.Parameters[4].Value = this.EquipmentType;
        // The int goes in as is; an unset year writes 0.
        cmd.Parameters[5].Value = this.MfgYear;
        cmd.Parameters[6].Value = this.Manufacturer;
        cmd.Parameters[7].Value = this.Model;
        cmd.Parameters[8].Value = this.SerialNumber;
        cmd.Parameters[9].Value = this.Engine;
        cmd.Parameters[10].Value = this.Transmission;
        cmd.Parameters[11].Value = this.Tires;
        cmd.Parameters[12].Value = this.EngineOil;
        cmd.Parameters[13].Value = this.TransmissionFluid;
        cmd.Parameters[14].Value = this.Notes;
        cmd.Parameters[15].Value = this.PlateNumber;
        cmd.Parameters[16].Value = this.Condition;
        cmd.Parameters[17].Value = this.EngineSize;
        cmd.Parameters[18].Value = this.Ownership;
        cmd.Parameters[19].Value = this.Fuel;
        cmd.Parameters[20].Value = this.Coolant;
        // Active uses the same 1/0 mapping, so the default Active = true stores 1.
        var int64Val_j = (Int64)(Active == true ? 1 : 0);
        cmd.Parameters[21].Value = int64Val_j;
        cmd.Parameters[22].Value = this.Meter1;
        cmd.Parameters[23].Value = this.Meter2;
        cmd.Parameters[24].Value = this.VIN;
        cmd.Parameters[25].Value = this.Category;
        cmd.Parameters[26].Value = this.OilFilter;
        cmd.Parameters[27].Value = this.AirFilter;
        cmd.Parameters[28].Value = this.FuelFilter;
        cmd.Parameters[29].Value = this.Weight;
        cmd.Parameters[30].Value = this.Length;
        cmd.Parameters[31].Value = this.Width;
        cmd.Parameters[32].Value = this.Height;
        cmd.Parameters[33].Value = this.WheelBase;
        cmd.Parameters[34].Value = this.Axles;

        // Runs one row. There is no catch here, so SQLite errors such as a closed connection reach
        // the caller.
        cmd.ExecuteNonQuery();
    }

    /// <summary>
    /// Orders rows by TableName with the logical string comparer. Sorting a mixed list of
    /// fast-update rows with this puts rows with the same table name next to each other; two
    /// equipment rows compare as equal. A null baserow2 throws NullReferenceException.
    /// </summary>
    public int CompareTo(IBaseRow_FastUpdate baserow2)
    {
        return CropRecordsPCL.Helper.StringLogicalComparer.Compare(
            this.TableName, baserow2.TableName);
    }
}

/// <summary>
/// Carries which action happened and to which equipment. It defaults to CREventTypeVerb.Unknown and
/// Guid.Empty until the sender fills them in.
/// </summary>
public class Equipment_EventArgs : EventArgs
{
    public CREventTypeVerb EventTypeVerb = CREventTypeVerb.Unknown;
    public Guid EquipmentID = Guid.Empty;
}

/// <summary>
/// Extension methods that read rows linked to an Equipment through its equipmentid column and its
/// DBInfo connection string.
/// </summary>
public static class Equipment_Manager
{
    /// <summary>
    /// Returns all notes attached to this equipment component
    /// </summary>
    /// <param name="equipment"></param>
    /// <returns></returns>
    public static List<Note> EquipmentNotes(this Equipment equipment)
    {
        // Delegates to Note_Manager, keyed by NoteType.EquipmentNote and this equipment's id.
        return Note_Manager.GetNotes(equipment.DBInfo, NoteType.EquipmentNote, equipment.EquipmentID);
    }

    /// <summary>
    /// Returns no rows when EquipmentID is Guid.Empty, without opening a connection. Otherwise it
    /// reads the matching ids newest dateto first and closes the connection. It then builds each
    /// EquipmentMaintenance from its id and keeps only those whose ExistsInDatabase is true, so the
    /// list keeps the query's order.
    /// </summary>
    public static List<EquipmentMaintenance> EquipmentMaintenances(this Equipment equipment)
    {
        var retItems = new List<EquipmentMaintenance>();

        if (equipment.EquipmentID != Guid.Empty)
        {
            var rowIDs = new List<Guid>();
            // deleted=0 drops rows marked deleted, so soft-deleted maintenance entries never reach
            // the caller.
            var sql = "SELECT equipmentmaintenanceid FROM equipmentmaintenance WHERE equipmentid=@equipmentid and deleted=0 ORDER BY dateto DESC";

            using (var cn = new SQLiteConnection(equipment.DBInfo.ConnectionString))
            {
                cn.Open();

                using (var cmd = new SQLiteCommand(sql, cn))
                {
                    // The Guid is bound as a parameter. Its stored form has to match what
                    // FastInsert2 and the other writers put in equipmentid for the WHERE clause to
                    // match.
                    cmd.Parameters.AddWithValue("@equipmentid", equipment.EquipmentID);
                    using (var dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                        {
                            // SRSQLiteDataAdapter takes the equipment's TimingLogger alongside the
                            // command; Fill loads every matching row into dt.
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // Parses the column's text as a Guid. A value that is not Guid
                                    // text throws FormatException, and nothing here catches it.
                                    var rowID = new Guid(row["equipmentmaintenanceid"].ToString());
                                    rowIDs.Add(rowID);
                                }
                            }

                            da.Dispose();

                        }
                    }
                }
                cn.Close();
            }

            // Objects are built only after the connection above is closed, so this method never
            // holds its connection open while each item loads.
            foreach (var rowID in rowIDs)
            {
                var item = new EquipmentMaintenance(equipment.DBInfo, rowID);
                // Skips ids whose object reports it is not in the database, for example a row
                // deleted between the id query and the load.
                if (item.ExistsInDatabase)
                {
                    retItems.Add(item);
                }

            }

        }

        return retItems;
    }

    /// <summary>
    /// Follows the same two-phase pattern as EquipmentMaintenances, ordered by fueltimestamp newest
    /// first. Guid.Empty leaves rowIDs empty, so the loop below adds nothing and an empty list is
    /// returned.
    /// </summary>
    public static List<EquipmentFuel> EquipmentFuels(this Equipment equipment)
    {
        var retItems = new List<EquipmentFuel>();
        var rowIDs = new List<Guid>();

        if (equipment.EquipmentID != Guid.Empty)
        {
            // Only non-deleted fuel rows for this equipment are listed.
            var sql = "SELECT equipmentfuelid FROM equipmentfuel WHERE equipmentid=@equipmentid and deleted=0 ORDER BY fueltimestamp DESC";

            using (var cn = new SQLiteConnection(equipment.DBInfo.ConnectionString))
            {
                cn.Open();

                using (var cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@equipmentid", equipment.EquipmentID);
                    using (var dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // Parses equipmentfuelid as text. A non-Guid value throws
                                    // FormatException out of this method.
                                    var rowID = new Guid(row["equipmentfuelid"].ToString());
                                    rowIDs.Add(rowID);
                                }
                            }
                            da.Dispose();
                        }
                    }
                }
                cn.Close();
            }

        }

        // Runs outside the id check, but with an empty rowIDs it does nothing.
        foreach (var rowID in rowIDs)
        {
            var item = new EquipmentFuel(equipment.DBInfo, rowID);
            // Only fuel entries that load from the database are returned.
            if (item.ExistsInDatabase)
            {
                retItems.Add(item);
            }

        }

        return retItems;
    }

    /// <summary>
    /// Returns all AirDrills on this equipment
    /// </summary>
    /// <param name="equipment"></param>
    /// <returns></returns>
    public static List<AirDrill> AirDrills(this Equipment equipment)
    {
        // There is no Guid.Empty check here, so the query runs for any id; it simply matches
        // nothing when no air drill has that equipmentid. The whole body sits in a try, so an
        // exception at any step returns the items added so far.
        var retItems = new List<AirDrill>();
        try
        {
            // SELECT * fetches every column, but only airdrillid is read. There is no ORDER BY, so
            // the order is whatever SQLite returns.
            var sql = "SELECT * FROM airdrills WHERE ((equipmentid=@equipmentid) and (deleted=0));";
            var rowIDs = new List<Guid>();

            using (var cn = new SQLiteConnection(equipment.DBInfo.ConnectionString))
            {
                cn.Open();

                using (var cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@equipmentid", equipment.EquipmentID);

                    using (var dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The id column is read as text and parsed as a Guid. A
                                    // failure here ends up in the catch below.
                                    var rowID = new Guid(row["airdrillid"].ToString());
                                    rowIDs.Add(rowID);
                                }
                            }

                        }
                    }

                }
                cn.Close();
            }

            foreach (var rowID in rowIDs)
            {
                // Unlike the maintenance and fuel lists, there is no ExistsInDatabase filter, so
                // every id found yields an AirDrill.
                retItems.Add(new AirDrill(equipment.DBInfo, rowID));
            }

        }
        catch (Exception ex)
        { }

        // Returns an empty list when nothing matched or when the first step threw.
        return retItems;
    }

    /// <summary>
    /// Returns all AirCarts on this equipment
    /// </summary>
    /// <param name="equipment"></param>
    /// <returns></returns>
    public static List<AirCart> AirCarts(this Equipment equipment)
    {
        // Same structure as AirDrills, over the aircarts table. Any exception returns whatever was
        // collected before it.
        var retItems = new List<AirCart>();
        try
        {
            // Only non-deleted air carts linked to this equipment; the order is not fixed by the
            // query.
            var sql = "SELECT * FROM aircarts WHERE ((equipmentid=@equipmentid) and (deleted=0));";
            var rowIDs = new List<Guid>();

            using (var cn = new SQLiteConnection(equipment.DBInfo.ConnectionString))
            {
                cn.Open();

                using (var cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@equipmentid", equipment.EquipmentID);

                    using (var dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The id is read from aircartid and parsed as a Guid.
                                    var rowID = new Guid(row["aircartid"].ToString());
                                    rowIDs.Add(rowID);
                                }
                            }

                        }
                    }

                }
                cn.Close();
            }

            foreach (var rowID in rowIDs)
            {
                // Every id found becomes an AirCart without an existence check.
                retItems.Add(new AirCart(equipment.DBInfo, rowID));
            }

        }
        catch (Exception ex)
        { }

        // An empty list means no matches or an early failure; the caller cannot tell which.
        return retItems;
    }

    /// <summary>
    /// Returns all FertilizingUnits on this equipment
    /// </summary>
    /// <param name="equipment"></param>
    /// <returns></returns>
    public static List<FertilizingUnit> FertilizingUnits(this Equipment equipment)
    {
        // Same structure as AirDrills, over the fertilizingunits table, with the same catch-all
        // try.
        var retItems = new List<FertilizingUnit>();
        try
        {
            // Only non-deleted fertilizing units for this equipment, in no fixed order.
            var sql = "SELECT * FROM fertilizingunits WHERE ((equipmentid=@equipmentid) and (deleted=0));";
            var rowIDs = new List<Guid>();

            using (var cn = new SQLiteConnection(equipment.DBInfo.ConnectionString))
            {
                cn.Open();

                using (var cmd = new SQLiteCommand(sql, cn))
                {
                    cmd.Parameters.AddWithValue("@equipmentid", equipment.EquipmentID);

                    using (var dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                        {
                            da.Fill(dt);

                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow row in dt.Rows)
                                {
                                    // The id comes from fertilizingunitid and is parsed as a Guid.
                                    var rowID = new Guid(row["fertilizingunitid"].ToString());
                                    rowIDs.Add(rowID);
                                }
                            }

                        }
                    }

                }
                cn.Close();
            }

            foreach (var rowID in rowIDs)
            {
                // Each id becomes a FertilizingUnit loaded through its constructor, with no
                // existence filter.
                retItems.Add(new FertilizingUnit(equipment.DBInfo, rowID));
            }

        }
        catch (Exception ex)
        { }

        return retItems;
    }


    public static bool UserHasWriteAccess(this Equipment equipment, Guid UserID)
    {
        var retValue = false;

        return retValue;
    }

}

/// <summary>
/// Registers the sync handler for the "equipment" object name. LatestVersion 1 matches the
/// Obj_Equipment_V1 payload built below.
/// </summary>
[Attribute_SyncObjectName_Revision("equipment")]
public class Equipment_Sync : IObj_Sync
{
    public Equipment_Sync()
    {
        this.ObjectName = "equipment";
        this.ObjectNamePlural = "equipment";
        this.LatestVersion = 1;
    }

    /// <summary>
    /// Loads the Equipment for the revision's RowID, then sets EquipmentID from RowID explicitly,
    /// so the payload always carries the revision's row id.
    /// </summary>
    protected override object GetSyncObject(Revision revision)
    {
        var equipment = new Equipment(revision.DBInfo, revision.RowID);
        equipment.EquipmentID = revision.RowID;
        return this.ToSyncObject(equipment, revision);
    }

    /// <summary>
    /// Builds the outgoing V1 payload. EquipmentID is always set. The other fields are copied only
    /// when neither the row nor the revision is deleted, so a deletion sends just the id, with
    /// every other field left at the Obj_Equipment_V1 defaults. Any exception makes the method
    /// return null instead of a payload.
    /// </summary>
    public object ToSyncObject(Equipment equipment, Revision revision)
    {
        object retval = null;
        try
        {
            var obj_equipment = new Obj_Equipment_V1();
            obj_equipment.EquipmentID = equipment.EquipmentID;

            // For example, revision.Deleted = true with a live row still sends only the id. Both
            // flags must be false for the details to be sent.
            if (!equipment.Deleted && !revision.Deleted)
            {
                obj_equipment.EquipmentType = equipment.EquipmentType;
                obj_equipment.EquipmentName = equipment.EquipmentName;
                obj_equipment.Description = equipment.Description;
                obj_equipment.MfgYear = equipment.MfgYear;
                obj_equipment.Manufacturer = equipment.Manufacturer;
                obj_equipment.Model = equipment.Model;
                obj_equipment.SerialNumber = equipment.SerialNumber;
                obj_equipment.Engine = equipment.Engine;
                obj_equipment.Transmission = equipment.Transmission;
                obj_equipment.Tires = equipment.Tires;
                obj_equipment.EngineOil = equipment.EngineOil;
                obj_equipment.TransmissionFluid = equipment.TransmissionFluid;
                obj_equipment.Notes = equipment.Notes;
                obj_equipment.PlateNumber = equipment.PlateNumber;
                obj_equipment.Condition = equipment.Condition;
                obj_equipment.EngineSize = equipment.EngineSize;
                obj_equipment.Ownership = equipment.Ownership;
                obj_equipment.Fuel = equipment.Fuel;
                obj_equipment.Coolant = equipment.Coolant;
                // Active is copied as a bool. The fast path later stores it as 1 or 0.
                obj_equipment.Active = equipment.Active;
                obj_equipment.Meter1 = equipment.Meter1;
                obj_equipment.Meter2 = equipment.Meter2;
                obj_equipment.VIN = equipment.VIN;
                obj_equipment.Category = equipment.Category;
                obj_equipment.OilFilter = equipment.OilFilter;
                obj_equipment.AirFilter = equipment.AirFilter;
                obj_equipment.FuelFilter = equipment.FuelFilter;
                obj_equipment.Weight = equipment.Weight;
                obj_equipment.Length = equipment.Length;
                obj_equipment.Width = equipment.Width;
                obj_equipment.Height = equipment.Height;
                obj_equipment.WheelBase = equipment.WheelBase;
                obj_equipment.Axles = equipment.Axles;
            }

            retval = obj_equipment;
        }
        catch { }
        return retval;
    }
}

/// <summary>
/// The entry point for received "equipment" revisions, marked SRDISingleton. It exposes only the
/// fast-update path and passes the caller's list through by ref to the V1 factory.
/// </summary>
[Attribute_SyncObjectName_Received("equipment")]
[CropRecordsPCL.SRDISingleton]
class Obj_Equipment_Factory : IObj_Factory
{
    /// <summary>
    /// Set once in the constructor from the injected V1 factory, and used for every call.
    /// </summary>
    private Obj_Equipment_V1_Factory _Factory1;

    public Obj_Equipment_Factory(Obj_Equipment_V1_Factory obj_Equipment_V1_Factory)
    {
        _Factory1 = obj_Equipment_V1_Factory;
    }

    public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        // Passes the revision, the user and the list through unchanged, and returns the V1
        // factory's result.
        return _Factory1.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
    }

}

[CropRecordsPCL.SRDISingleton]
class Obj_Equipment_V1_Factory
{
    /// <summary>
    /// The direct-write path. It deserializes the JSON, builds an Equipment for that id, overwrites
    /// every field from the payload, takes Deleted from the revision, and saves together with a new
    /// database revision. clientDeviceUser is not read here. Any exception, including bad JSON or a
    /// null payload, is turned into Success = false with the full exception text.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        var result = new ProcessRevisionResult();

        try
        {
            // If ObjectData is the JSON literal null, obj_equipment is null and the next line
            // throws. That exception is caught below.
            var obj_equipment = JsonConvert.DeserializeObject<Obj_Equipment_V1>(revision.ObjectData);

            var equipment = new Equipment(revision.DBInfo, obj_equipment.EquipmentID);
            // The id is set from the payload after construction, so the saved row uses the
            // incoming id whatever the constructor loaded.
            equipment.EquipmentID = obj_equipment.EquipmentID;
            equipment.EquipmentType = obj_equipment.EquipmentType;
            equipment.EquipmentName = obj_equipment.EquipmentName;
            equipment.Description = obj_equipment.Description;
            equipment.MfgYear = obj_equipment.MfgYear;
            equipment.Manufacturer = obj_equipment.Manufacturer;
            equipment.Model = obj_equipment.Model;
            equipment.SerialNumber = obj_equipment.SerialNumber;
            equipment.Engine = obj_equipment.Engine;
            equipment.Transmission = obj_equipment.Transmission;
            equipment.Tires = obj_equipment.Tires;
            equipment.EngineOil = obj_equipment.EngineOil;
            equipment.TransmissionFluid = obj_equipment.TransmissionFluid;
            equipment.Notes = obj_equipment.Notes;
            equipment.PlateNumber = obj_equipment.PlateNumber;
            equipment.Condition = obj_equipment.Condition;
            equipment.EngineSize = obj_equipment.EngineSize;
            equipment.Ownership = obj_equipment.Ownership;
            equipment.Fuel = obj_equipment.Fuel;
            equipment.Coolant = obj_equipment.Coolant;
            equipment.Active = obj_equipment.Active;
            equipment.Meter1 = obj_equipment.Meter1;
            equipment.Meter2 = obj_equipment.Meter2;
            equipment.VIN = obj_equipment.VIN;
            equipment.Category = obj_equipment.Category;
            equipment.OilFilter = obj_equipment.OilFilter;
            equipment.AirFilter = obj_equipment.AirFilter;
            equipment.FuelFilter = obj_equipment.FuelFilter;
            equipment.Weight = obj_equipment.Weight;
            equipment.Length = obj_equipment.Length;
            equipment.Width = obj_equipment.Width;
            equipment.Height = obj_equipment.Height;
            equipment.WheelBase = obj_equipment.WheelBase;
            equipment.Axles = obj_equipment.Axles;
            // Deleted comes from the revision, not from the payload, so a deletion is applied even
            // though ToSyncObject sent no field values.
            equipment.Deleted = revision.Deleted;

            // The database revision is built from the filled Equipment before Save, and handed to
            // Save so the row and its revision are stored together.
            var revNew = revision.ToDatabaseRevision(obj_equipment.EquipmentID, equipment);

            equipment.Save(revNew);
            // Success is set only after Save returns; an exception in Save skips it.
            result.Success = true;
        }
        catch (Exception ex)
        {
            result.Success = false;
            result.ErrorMessage = "Obj_Equipment_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }


    // fastupdate
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
        // The batched path. It deserializes the payload into an Equipment_FastUpdate and writes
        // nothing itself; instead it appends the row and its revision to FastUpdates for the
        // caller to run later. Both adds come after every step that can throw, so a failed
        // revision leaves the list untouched and returns Success = false.
        var result = new ProcessRevisionResult();

        try
        {
            var obj_equipment = JsonConvert.DeserializeObject<Obj_Equipment_V1>(revision.ObjectData);
            // Starts from the Equipment_FastUpdate defaults, so fields missing from the JSON are
            // written as "" or 0, not left at stored values.
            var equipment = new Equipment_FastUpdate();
            equipment.EquipmentID = obj_equipment.EquipmentID;
            equipment.EquipmentType = obj_equipment.EquipmentType;
            equipment.EquipmentName = obj_equipment.EquipmentName;
            equipment.Description = obj_equipment.Description;
            equipment.MfgYear = obj_equipment.MfgYear;
            equipment.Manufacturer = obj_equipment.Manufacturer;
            equipment.Model = obj_equipment.Model;
            equipment.SerialNumber = obj_equipment.SerialNumber;
            equipment.Engine = obj_equipment.Engine;
            equipment.Transmission = obj_equipment.Transmission;
            equipment.Tires = obj_equipment.Tires;
            equipment.EngineOil = obj_equipment.EngineOil;
            equipment.TransmissionFluid = obj_equipment.TransmissionFluid;
            equipment.Notes = obj_equipment.Notes;
            equipment.PlateNumber = obj_equipment.PlateNumber;
            equipment.Condition = obj_equipment.Condition;
            equipment.EngineSize = obj_equipment.EngineSize;
            equipment.Ownership = obj_equipment.Ownership;
            equipment.Fuel = obj_equipment.Fuel;
            equipment.Coolant = obj_equipment.Coolant;
            equipment.Active = obj_equipment.Active;
            equipment.Meter1 = obj_equipment.Meter1;
            equipment.Meter2 = obj_equipment.Meter2;
            equipment.VIN = obj_equipment.VIN;
            equipment.Category = obj_equipment.Category;
            equipment.OilFilter = obj_equipment.OilFilter;
            equipment.AirFilter = obj_equipment.AirFilter;
            equipment.FuelFilter = obj_equipment.FuelFilter;
            equipment.Weight = obj_equipment.Weight;
            equipment.Length = obj_equipment.Length;
            equipment.Width = obj_equipment.Width;
            equipment.Height = obj_equipment.Height;
            equipment.WheelBase = obj_equipment.WheelBase;
            equipment.Axles = obj_equipment.Axles;
            // As on the direct path, deletion comes from revision.Deleted; a deleted revision
            // still writes a full row with deleted = 1.
            equipment.Deleted = revision.Deleted;

            // Uses TableName ("equipment") rather than an Equipment object, so the revision row
            // can be built without loading anything.
            var revNew = revision.ToDatabaseRevisionFast(obj_equipment.EquipmentID, equipment.TableName);

            // The equipment row is queued first and its revision second, so running the list in
            // order writes the data before the revision that records it.
            FastUpdates.Add(equipment);
            FastUpdates.Add(revNew);

            result.Success = true;
        }
        catch (Exception ex)
        {
            result.Success = false;
            // The message names the factory and includes ex.ToString(), with the stack trace, for
            // the caller to report.
            result.ErrorMessage = "Obj_Equipment_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }

        return result;
    }
}
