/*
 * Holds one row of the fields table as plain values and writes it to SQLite with a single INSERT
 * OR REPLACE statement. FastInsert2 either builds a new command with fifteen named parameters on
 * the wrapper's connection and stores it in the wrapper's first command slot, or, when asked to
 * reuse, takes the command already in that slot and only rebinds values before executing. A batch
 * of rows should therefore pass false for the first row and true for the rest, because reuse with
 * an empty slot leaves no command to bind to. CompareTo orders rows by table name alone.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Xml.Serialization;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL.Helper;
    using Newtonsoft.Json;
    using System.Text.Json;
    using SkiaSharp;


    public class Field_FastUpdate : CropRecordsPCL.Models.IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Defaults to the table the insert statement writes; CompareTo looks at this value and
        /// nothing else.
        /// </summary>
        public string TableName { get; set; } = "fields";
        /// <summary>
        /// Exposes FieldID as the row key through the fast-update interface.
        /// </summary>
        public Guid UniqueRowID => FieldID;

        /// <summary>
        /// Bound to the fieldid column; under INSERT OR REPLACE a clash on a unique column replaces
        /// the whole existing row, so every column below is overwritten.
        /// </summary>
        public Guid FieldID = Guid.Empty;
        public string FieldName = "";
        public long AcresNominal = 0;
        public double AcresGPS = 0;
        /// <summary>
        /// Stored as the integer 1 or 0 rather than a boolean column value.
        /// </summary>
        public bool TestField = false;
        public string LandLocation = "";
        public long SoilSurveyPolygonID = 0;
        public string FileSyncDirectoryName = "";
        public string VRWarnings = "";
        public double Latitude = 0;
        public double Longitude = 0;
        public string LandForms = "";
        public string AcresUnit = "";
        public bool Deleted = false;
        public string ShortFieldName = string.Empty;
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // Throws InvalidCastException if the wrapper is not the SQLite implementation.
            CommandWrapperSQLite cw = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand command = cw.Cmd1;
            // A false flag forces a fresh command; a true flag skips straight to binding values on
            // the command already in Cmd1.
            if (ReuseCommand == false)
            {
                if (cw.Cmd1 == null)
                {
                    cw.Cmd1 = cw.Connection.CreateCommand();
                    command = cw.Cmd1;
                    command.Parameters.Clear();
                }
                else
                {
                    // The previous command is disposed before the slot is replaced.
                    cw.Cmd1.Dispose();
                    cw.Cmd1 = cw.Connection.CreateCommand();
                    command = cw.Cmd1;
                    command.Parameters.Clear();
                }

                // Parameter names in this text must match the ParameterName values set below, or
                // execution fails with missing parameters.
                string text = "INSERT OR REPLACE INTO fields (fieldid,deleted,fieldname,landlocation,acresnominal,acresgps,filesyncdirectoryname,vrwarnings,testfield,landforms,soilsurveypolygonid,acresunit,shortfieldname,latitude,longitude) VALUES " + "(@fieldid,@deleted,@fieldname,@landlocation,@acresnominal,@acresgps,@filesyncdirectoryname,@vrwarnings,@testfield,@landforms,@soilsurveypolygonid,@acresunit,@shortfieldname,@latitude,@longitude);";
                command.CommandText = text;
                SQLiteParameter parameter = command.CreateParameter();
                SQLiteParameter parameter2 = command.CreateParameter();
                SQLiteParameter parameter3 = command.CreateParameter();
                SQLiteParameter parameter4 = command.CreateParameter();
                SQLiteParameter parameter5 = command.CreateParameter();
                SQLiteParameter parameter6 = command.CreateParameter();
                SQLiteParameter parameter7 = command.CreateParameter();
                SQLiteParameter parameter8 = command.CreateParameter();
                SQLiteParameter parameter9 = command.CreateParameter();
                SQLiteParameter parameter10 = command.CreateParameter();
                SQLiteParameter parameter11 = command.CreateParameter();
                SQLiteParameter parameter12 = command.CreateParameter();
                SQLiteParameter parameter13 = command.CreateParameter();
                SQLiteParameter parameter14 = command.CreateParameter();
                SQLiteParameter parameter15 = command.CreateParameter();
                // The order in which parameters are added fixes their positions, which the binding
                // below depends on.
                parameter.ParameterName = "@fieldid";
                parameter2.ParameterName = "@deleted";
                parameter3.ParameterName = "@fieldname";
                parameter4.ParameterName = "@landlocation";
                parameter5.ParameterName = "@acresnominal";
                parameter6.ParameterName = "@acresgps";
                parameter7.ParameterName = "@filesyncdirectoryname";
                parameter8.ParameterName = "@vrwarnings";
                parameter9.ParameterName = "@testfield";
                parameter10.ParameterName = "@landforms";
                parameter11.ParameterName = "@soilsurveypolygonid";
                parameter12.ParameterName = "@acresunit";
                parameter13.ParameterName = "@shortfieldname";
                parameter14.ParameterName = "@latitude";
                parameter15.ParameterName = "@longitude";
                command.Parameters.Add(parameter);
                command.Parameters.Add(parameter2);
                command.Parameters.Add(parameter3);
                command.Parameters.Add(parameter4);
                command.Parameters.Add(parameter5);
                command.Parameters.Add(parameter6);
                command.Parameters.Add(parameter7);
                command.Parameters.Add(parameter8);
                command.Parameters.Add(parameter9);
                command.Parameters.Add(parameter10);
                command.Parameters.Add(parameter11);
                command.Parameters.Add(parameter12);
                command.Parameters.Add(parameter13);
                command.Parameters.Add(parameter14);
                command.Parameters.Add(parameter15);
            }

            // Values are bound by position, not name, so each index must match the Add order
            // above; for example index 8 is @testfield and index 10 is @soilsurveypolygonid.
            command.Parameters[0].Value = FieldID;
            // Deleted is written as 1L or 0L; for example a deleted row stores 1.
            command.Parameters[1].Value = Deleted ? 1L : 0L;
            command.Parameters[2].Value = FieldName;
            command.Parameters[3].Value = LandLocation;
            command.Parameters[4].Value = AcresNominal;
            command.Parameters[5].Value = AcresGPS;
            command.Parameters[6].Value = FileSyncDirectoryName;
            command.Parameters[7].Value = VRWarnings;
            command.Parameters[8].Value = TestField ? 1L : 0L;
            command.Parameters[9].Value = LandForms;
            command.Parameters[10].Value = SoilSurveyPolygonID;
            command.Parameters[11].Value = AcresUnit;
            command.Parameters[12].Value = ShortFieldName;
            command.Parameters[13].Value = Latitude;
            command.Parameters[14].Value = Longitude;
            // Each call writes exactly one row; batching comes from calling repeatedly with the
            // same wrapper.
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Comparer function
        /// </summary>
        /// <param name="baserow2"></param>
        /// <returns></returns>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Rows from the same table compare as 0, so a sort by this comparer groups rows by
            // table but leaves their order within a table unspecified.
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
