/*
 * Holds one row of the variablerateprescriptions table as public fields and writes it to SQLite
 * with a single INSERT OR REPLACE statement through a shared command wrapper. FastInsert2 either
 * builds a fresh command on the wrapper's connection, storing it in Cmd1 with 21 positional
 * parameters, or, when reuse is requested, keeps the command already in Cmd1 and only overwrites
 * its parameter values before executing. Because values are bound by index, a reused Cmd1 must
 * have been prepared by an earlier non-reuse call for this same table. CompareTo orders rows by
 * TableName alone, never by any of the ID fields.
 */
using System;
using System.Data.SQLite;
using System.Data.Common;

using CropRecordsPCL.Models;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// VariableRatePrescription_FastUpdate class.
    /// </summary>
    public class VariableRatePrescription_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// TableName.
        /// </summary>
        public string TableName { get; set; } = "variablerateprescriptions";

        /// <summary>
        /// VariableRatePrescriptionID.
        /// </summary>
        public Guid VariableRatePrescriptionID = Guid.Empty;
        /// <summary>
        /// Read-only key for the row: it returns VariableRatePrescriptionID, which is also bound as
        /// parameter 0 of the insert.
        /// </summary>
        public Guid UniqueRowID
        {
            get
            {
                return VariableRatePrescriptionID;                
            }
        }
        /// <summary>
        /// FieldID.
        /// </summary>
        public Guid FieldID = Guid.Empty;
        /// <summary>
        /// CropPlantingID.
        /// </summary>
        public Guid CropPlantingID = Guid.Empty;
        /// <summary>
        /// FarmContactID.
        /// </summary>
        public Guid FarmContactID = Guid.Empty;
        /// <summary>
        /// MapFileReferenceID.
        /// </summary>
        public Guid MapFileReferenceID = Guid.Empty;
        /// <summary>
        /// PrescriptionFileReferenceID.
        /// </summary>
        public Guid PrescriptionFileReferenceID = Guid.Empty;
        /// <summary>
        /// PrescriptionFileName.
        /// </summary>
        public string PrescriptionFileName = "";
        /// <summary>
        /// MachineControllerType.
        /// </summary>
        public string MachineControllerType = "";
        /// <summary>
        /// PrescriptionFormat.
        /// </summary>
        public string PrescriptionFormat = "";
        /// <summary>
        /// PrescriptionJSON.
        /// </summary>
        public string PrescriptionJSON = "";
        /// <summary>
        /// Notes.
        /// </summary>
        public string Notes = "";
        /// <summary>
        /// Description.
        /// </summary>
        public string Description = "";
        /// <summary>
        /// FieldWorkOrderID.
        /// </summary>
		public Guid FieldWorkOrderID = Guid.Empty;
        /// <summary>
        /// PrescriptionDate.
        /// </summary>
        public DateTime PrescriptionDate = DateTime.UtcNow;
        /// <summary>
        /// PrescriptionType.
        /// </summary>
        public string PrescriptionType = "";
        /// <summary>
        /// MapFileReferenceID2.
        /// </summary>
        public Guid MapFileReferenceID2 = Guid.Empty;
        /// <summary>
        /// Map2Name.
        /// </summary>
        public string Map2Name = "";
        /// <summary>
        /// LegendFileReferenceID1.
        /// </summary>
        public Guid LegendFileReferenceID1 = Guid.Empty;
        /// <summary>
        /// LegendFileReferenceID2.
        /// </summary>
        public Guid LegendFileReferenceID2 = Guid.Empty;
        /// <summary>
        /// Deleted.
        /// </summary>
        public bool Deleted = false;
        /// <summary>
        /// Crop year stored as a plain integer at parameter index 19; zero unless the caller sets
        /// it.
        /// </summary>
        public int NPKSTotalsCropYear = 0;

        /// <summary>
        /// FastInsert2 method.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any wrapper that is not the SQLite one, so
            // this row can only be written through a SQLite connection.
            CommandWrapperSQLite _commandWrapper = (CommandWrapperSQLite)commandWrapper;
            // Captured before the branch so that the reuse path works directly on the command
            // prepared by an earlier call; with ReuseCommand true and Cmd1 still null, the first
            // parameter assignment below would throw a NullReferenceException.
            SQLiteCommand sqliteCommand = _commandWrapper.Cmd1;
            if (!ReuseCommand)
            {
                // A new command is created on the wrapper's connection whenever reuse is not
                // requested, so the statement text and parameter list always match this table.
                if (_commandWrapper.Cmd1 == null)
                {
                    _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();                    
                }
                else
                {
                    // The previous command is disposed before being replaced, so it is not left
                    // open on the shared connection once the wrapper stops referencing it.
                    _commandWrapper.Cmd1.Dispose();
                    _commandWrapper.Cmd1 = _commandWrapper.Connection.CreateCommand();                    
                }                
                // The local reference is refreshed here because the one captured above still
                // points at the old command, or at null.
                sqliteCommand = _commandWrapper.Cmd1;
                sqliteCommand.Parameters.Clear();

                // INSERT OR REPLACE makes SQLite delete and re-insert a row when the new values
                // collide with a unique or primary key constraint; with no collision it is a plain
                // insert. The 21 column names and the 21 @-names must stay in the same order.
                string sqlQuery = "INSERT OR REPLACE INTO variablerateprescriptions (" +
                    "variablerateprescriptionid" +
                    ",fieldid" +
                    ",cropplantingid" +
                    ",farmcontactid" +
                    ",mapfilereferenceid" +
                    ",prescriptionfilereferenceid" +
                    ",prescriptionfilename" +
                    ",machinecontrollertype" +
                    ",prescriptionformat" +
                    ",prescriptionjson" +
                    ",notes" +
                    ",description" +
                    ",fieldworkorderid" +
                    ",prescriptiondate" +
                    ",prescriptiontype" +
                    ",mapfilereferenceid2" +
                    ",map2name" +
                    ",legendfilereferenceid1" +
                    ",legendfilereferenceid2" +
                    ",npkstotalscropyear" +
                    ",deleted" +
                    ") VALUES (" +
                    "@variablerateprescriptionid" +
                    ",@fieldid" +
                    ",@cropplantingid" +
                    ",@farmcontactid" +
                    ",@mapfilereferenceid" +
                    ",@prescriptionfilereferenceid" +
                    ",@prescriptionfilename" +
                    ",@machinecontrollertype" +
                    ",@prescriptionformat" +
                    ",@prescriptionjson" +
                    ",@notes" +
                    ",@description" +
                    ",@fieldworkorderid" +
                    ",@prescriptiondate" +
                    ",@prescriptiontype" +
                    ",@mapfilereferenceid2" +
                    ",@map2name" +
                    ",@legendfilereferenceid1" +
                    ",@legendfilereferenceid2" +
                    ",@npkstotalscropyear" +
                    ",@deleted);";
                sqliteCommand.CommandText = sqlQuery;

                // One parameter object per column, created in the same order as the column list in
                // the statement text.
                SQLiteParameter variablerateprescriptionid = sqliteCommand.CreateParameter();
                SQLiteParameter fieldid = sqliteCommand.CreateParameter();
                SQLiteParameter cropplantingid = sqliteCommand.CreateParameter();
                SQLiteParameter farmcontactid = sqliteCommand.CreateParameter();
                SQLiteParameter mapfilereferenceid = sqliteCommand.CreateParameter();
                SQLiteParameter prescriptionfilereferenceid = sqliteCommand.CreateParameter();
                SQLiteParameter prescriptionfilename = sqliteCommand.CreateParameter();
                SQLiteParameter machinecontrollertype = sqliteCommand.CreateParameter();
                SQLiteParameter prescriptionformat = sqliteCommand.CreateParameter();
                SQLiteParameter prescriptionjson = sqliteCommand.CreateParameter();
                SQLiteParameter notes = sqliteCommand.CreateParameter();
                SQLiteParameter description = sqliteCommand.CreateParameter();
                SQLiteParameter fieldworkorderid = sqliteCommand.CreateParameter();
                SQLiteParameter prescriptiondate = sqliteCommand.CreateParameter();
                SQLiteParameter prescriptiontype = sqliteCommand.CreateParameter();
                SQLiteParameter mapfilereferenceid2 = sqliteCommand.CreateParameter();
                SQLiteParameter map2name = sqliteCommand.CreateParameter();
                SQLiteParameter legendfilereferenceid1 = sqliteCommand.CreateParameter();
                SQLiteParameter legendfilereferenceid2 = sqliteCommand.CreateParameter();
                SQLiteParameter npkstotalscropyear = sqliteCommand.CreateParameter();
                SQLiteParameter deleted = sqliteCommand.CreateParameter();

                // Names match the @-placeholders in the SQL text, which is how SQLite binds each
                // value to its column.
                variablerateprescriptionid.ParameterName = "@variablerateprescriptionid";
                fieldid.ParameterName = "@fieldid";
                cropplantingid.ParameterName = "@cropplantingid";
                farmcontactid.ParameterName = "@farmcontactid";
                mapfilereferenceid.ParameterName = "@mapfilereferenceid";
                prescriptionfilereferenceid.ParameterName = "@prescriptionfilereferenceid";
                prescriptionfilename.ParameterName = "@prescriptionfilename";
                machinecontrollertype.ParameterName = "@machinecontrollertype";
                prescriptionformat.ParameterName = "@prescriptionformat";
                prescriptionjson.ParameterName = "@prescriptionjson";
                notes.ParameterName = "@notes";
                description.ParameterName = "@description";
                fieldworkorderid.ParameterName = "@fieldworkorderid";
                prescriptiondate.ParameterName = "@prescriptiondate";
                prescriptiontype.ParameterName = "@prescriptiontype";
                mapfilereferenceid2.ParameterName = "@mapfilereferenceid2";
                map2name.ParameterName = "@map2name";
                legendfilereferenceid1.ParameterName = "@legendfilereferenceid1";
                legendfilereferenceid2.ParameterName = "@legendfilereferenceid2";
                npkstotalscropyear.ParameterName = "@npkstotalscropyear";
                deleted.ParameterName = "@deleted";

                // The order of these Add calls fixes the indexes 0 to 20 used below. Values are
                // set by position, not by name, so reordering these calls or inserting a new one
                // without shifting the indexes would write values into the wrong columns.
                sqliteCommand.Parameters.Add(variablerateprescriptionid);
                sqliteCommand.Parameters.Add(fieldid);
                sqliteCommand.Parameters.Add(cropplantingid);
                sqliteCommand.Parameters.Add(farmcontactid);
                sqliteCommand.Parameters.Add(mapfilereferenceid);
                sqliteCommand.Parameters.Add(prescriptionfilereferenceid);
                sqliteCommand.Parameters.Add(prescriptionfilename);
                sqliteCommand.Parameters.Add(machinecontrollertype);
                sqliteCommand.Parameters.Add(prescriptionformat);
                sqliteCommand.Parameters.Add(prescriptionjson);
                sqliteCommand.Parameters.Add(notes);
                sqliteCommand.Parameters.Add(description);
                sqliteCommand.Parameters.Add(fieldworkorderid);
                sqliteCommand.Parameters.Add(prescriptiondate);
                sqliteCommand.Parameters.Add(prescriptiontype);
                sqliteCommand.Parameters.Add(mapfilereferenceid2);
                sqliteCommand.Parameters.Add(map2name);
                sqliteCommand.Parameters.Add(legendfilereferenceid1);
                sqliteCommand.Parameters.Add(legendfilereferenceid2);
                sqliteCommand.Parameters.Add(npkstotalscropyear);
                sqliteCommand.Parameters.Add(deleted);
            }            
            // Runs on both paths: each call overwrites every one of the 21 values, so nothing from
            // a previous row survives in a reused command.
            sqliteCommand.Parameters[0].Value = VariableRatePrescriptionID;
            sqliteCommand.Parameters[1].Value = FieldID;
            sqliteCommand.Parameters[2].Value = CropPlantingID;
            sqliteCommand.Parameters[3].Value = FarmContactID;
            sqliteCommand.Parameters[4].Value = MapFileReferenceID;
            sqliteCommand.Parameters[5].Value = PrescriptionFileReferenceID;
            sqliteCommand.Parameters[6].Value = PrescriptionFileName;
            sqliteCommand.Parameters[7].Value = MachineControllerType;
            sqliteCommand.Parameters[8].Value = PrescriptionFormat;
            sqliteCommand.Parameters[9].Value = PrescriptionJSON;
            sqliteCommand.Parameters[10].Value = Notes;
            sqliteCommand.Parameters[11].Value = Description;
            sqliteCommand.Parameters[12].Value = FieldWorkOrderID;
            // The date is written as its Ticks count, a long of 100-nanosecond intervals since
            // midnight on 1 January of year 1, rather than as text. For example, one second after
            // that instant gives 10,000,000. The DateTimeKind is not stored, so a reader must
            // decide how to interpret the value. The field defaults to the UTC time at
            // construction.
            sqliteCommand.Parameters[13].Value = PrescriptionDate.Ticks;
            sqliteCommand.Parameters[14].Value = PrescriptionType;
            sqliteCommand.Parameters[15].Value = MapFileReferenceID2;
            sqliteCommand.Parameters[16].Value = Map2Name;
            sqliteCommand.Parameters[17].Value = LegendFileReferenceID1;
            sqliteCommand.Parameters[18].Value = LegendFileReferenceID2;
            sqliteCommand.Parameters[19].Value = NPKSTotalsCropYear;
            // SQLite has no boolean storage class, so the flag is written as an integer: true
            // becomes 1, false becomes 0.
            long i = Deleted ? 1 : 0;
            // A long is assigned rather than the bool itself, so the column always receives an
            // integer.
            sqliteCommand.Parameters[20].Value = i;
            // Executes exactly one statement per call and discards the affected-row count; any
            // SQLite error, such as a constraint failure, propagates to the caller.
            sqliteCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Orders rows only by their TableName strings using StringLogicalComparer, so two rows
        /// with the same TableName are ordered without reference to their IDs or contents. A null
        /// baserow2 throws a NullReferenceException when its TableName is read.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
