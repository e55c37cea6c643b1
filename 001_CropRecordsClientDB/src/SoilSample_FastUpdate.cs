/*
 * Holds one soil sample's column values and writes them to the soilsamples table with a single
 * INSERT OR REPLACE, for bulk updates where one prepared command serves many rows. The command is
 * built and stored in the wrapper's Cmd1 on the first call or whenever reuse is not requested;
 * later calls with reuse only assign new parameter values by name and execute. Guid fields are
 * written as text and booleans as 1 or 0. CompareTo orders instances by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class SoilSample_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get
            {
                return SoilSampleID;
            }
        }

        public int Priority { get; set; }
        public long SampledDateTicks { get; set; }
        public long ReceivedByLabTicks { get; set; }
        /// <summary>
        /// Written to the importdateticks column; the property and column names differ.
        /// </summary>
        public long ImportedDateTicks { get; set; }
        public bool Deleted { get; set; }
        public bool RequiresRedo { get; set; }
        public int MachinesImported { get; set; }
        public int RedoMachines { get; set; }
        public long PreparedByLabTicks { get; set; }
        /// <summary>
        /// IDs are written as the text of Guid.ToString, the 36-character hyphenated form, rather
        /// than as Guid values.
        /// </summary>
        public Guid SoilSampleID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderSoilTestID { get; set; } = Guid.Empty;
        public Guid FieldOperationID { get; set; } = Guid.Empty;
        public Guid CompanyID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid SoilTestSampleNameID { get; set; } = Guid.Empty;
        /// <summary>
        /// Strings default to empty, so no parameter receives null unless a caller assigns it.
        /// </summary>
        public string SampleName { get; set; } = string.Empty;
        public string Depth { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
        public string Lab { get; set; } = string.Empty;
        public Guid SoilTestID { get; set; } = Guid.Empty;
        public string Package { get; set; } = string.Empty;
        public string InvoicePackage { get; set; } = string.Empty;
        public string BatchID { get; set; } = string.Empty;
        /// <summary>
        /// -1 is the batch sample number written when the caller sets none.
        /// </summary>
        public int BatchSampleNumber { get; set; } = -1;
        public string StatusHistory { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to soilsamples; within this class only CompareTo reads it, since the SQL names
        /// the table directly.
        /// </summary>
        private string _tableName = "soilsamples";
        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }

        /// <summary>
        /// With reuseCommand true and an existing Cmd1, preparation is skipped and that command's
        /// parameters are reused, so it must have been built by this method; otherwise a new
        /// command is prepared. Example: the first of three samples passes false and builds the
        /// command, and the next two pass true and only change values.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool reuseCommand)
        {
            var sqlCommand = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand command = sqlCommand.Cmd1;

            // only create new ones if we don't pass in the command
            if (!reuseCommand || sqlCommand.Cmd1 == null)
            {
                // A null Cmd1 forces preparation even when reuse is requested, so the first call
                // of a batch may pass true; a previous command, if any, is disposed before its
                // slot is replaced.
                sqlCommand.Cmd1?.Dispose();
                sqlCommand.Cmd1 = sqlCommand.Connection.CreateCommand();
                command = sqlCommand.Cmd1;
                command.Parameters.Clear();

                // All 27 columns are matched by a named parameter below. When a row conflicts with
                // a stored one on a unique or primary key, SQLite deletes the stored row and
                // inserts this one, so a sample received again replaces it.
                var sql = @"INSERT OR REPLACE INTO soilsamples (
                            soilsampleid, fieldworkordersoiltestid, fieldoperationid, companyid, farmid, fieldid, cropplantingid, 
                            soiltestsamplenameid, samplename, depth, priority, notes, lab, sampleddateticks, 
                            receivedbylabticks, importdateticks, soiltestid, package, invoicepackage, 
                            batchid, batchsamplenumber, statushistory, requiresredo, machinesimported, redomachines,preparedbylabticks, deleted) 
                           VALUES (
                            @soilsampleid, @fieldworkordersoiltestid, @fieldoperationid, @companyid, @farmid, @fieldid, @cropplantingid, 
                            @soiltestsamplenameid, @samplename, @depth, @priority, @notes, @lab, @sampleddateticks, 
                            @receivedbylabticks, @importdateticks, @soiltestid, @package, @invoicepackage, 
                            @batchid, @batchsamplenumber, @statushistory, @requiresredo, @machinesimported, @redomachines, @preparedbylabticks, @deleted);";
                command.CommandText = sql;

                // Each parameter is declared with a DbType and no value; values are assigned on
                // every call, whether or not the command was just built.
                command.Parameters.Add("@soilsampleid", DbType.String);
                command.Parameters.Add("@fieldworkordersoiltestid", DbType.String);
                command.Parameters.Add("@fieldoperationid", DbType.String);
                command.Parameters.Add("@companyid", DbType.String);
                command.Parameters.Add("@farmid", DbType.String);
                command.Parameters.Add("@fieldid", DbType.String);
                command.Parameters.Add("@cropplantingid", DbType.String);
                command.Parameters.Add("@soiltestsamplenameid", DbType.String);
                command.Parameters.Add("@samplename", DbType.String);
                command.Parameters.Add("@depth", DbType.String);
                command.Parameters.Add("@priority", DbType.Int32);
                command.Parameters.Add("@notes", DbType.String);
                command.Parameters.Add("@lab", DbType.String);
                command.Parameters.Add("@sampleddateticks", DbType.Int64);
                command.Parameters.Add("@receivedbylabticks", DbType.Int64);
                command.Parameters.Add("@importdateticks", DbType.Int64);
                command.Parameters.Add("@soiltestid", DbType.String);
                command.Parameters.Add("@package", DbType.String);
                command.Parameters.Add("@invoicepackage", DbType.String);
                command.Parameters.Add("@batchid", DbType.String);
                command.Parameters.Add("@batchsamplenumber", DbType.Int32);
                command.Parameters.Add("@statushistory", DbType.String);
                command.Parameters.Add("@requiresredo", DbType.Int64);
                command.Parameters.Add("@machinesimported", DbType.Int32);
                command.Parameters.Add("@redomachines", DbType.Int32);
                command.Parameters.Add("@preparedbylabticks", DbType.Int64);
                command.Parameters.Add("@deleted", DbType.Int64);
            }
            else
            {
                // Reuse path: the parameters already on Cmd1 keep their declared types and get new
                // values by name below.
                command = sqlCommand.Cmd1;
            }

            // Parameters are found by name, so the order they were declared in does not have to
            // match the column list.
            command.Parameters["@soilsampleid"].Value = SoilSampleID.ToString();
            command.Parameters["@fieldworkordersoiltestid"].Value = FieldWorkOrderSoilTestID.ToString();
            command.Parameters["@fieldoperationid"].Value = FieldOperationID.ToString();
            command.Parameters["@companyid"].Value = CompanyID.ToString();
            command.Parameters["@farmid"].Value = FarmID.ToString();
            command.Parameters["@fieldid"].Value = FieldID.ToString();
            command.Parameters["@cropplantingid"].Value = CropPlantingID.ToString();
            command.Parameters["@soiltestsamplenameid"].Value = SoilTestSampleNameID.ToString();
            command.Parameters["@samplename"].Value = SampleName;
            command.Parameters["@depth"].Value = Depth;
            command.Parameters["@priority"].Value = Priority;
            command.Parameters["@notes"].Value = Notes;
            command.Parameters["@lab"].Value = Lab;
            command.Parameters["@sampleddateticks"].Value = SampledDateTicks;
            command.Parameters["@receivedbylabticks"].Value = ReceivedByLabTicks;
            command.Parameters["@importdateticks"].Value = ImportedDateTicks;
            command.Parameters["@soiltestid"].Value = SoilTestID.ToString();
            command.Parameters["@package"].Value = Package;
            command.Parameters["@invoicepackage"].Value = InvoicePackage;
            command.Parameters["@batchid"].Value = BatchID;
            command.Parameters["@batchsamplenumber"].Value = BatchSampleNumber;
            command.Parameters["@statushistory"].Value = StatusHistory;
            // Booleans become 1 or 0 as long, matching the Int64 type declared for these
            // parameters.
            command.Parameters["@requiresredo"].Value = (long)(RequiresRedo ? 1 : 0);
            command.Parameters["@machinesimported"].Value = MachinesImported;
            command.Parameters["@redomachines"].Value = RedoMachines;
            command.Parameters["@preparedbylabticks"].Value = PreparedByLabTicks;
            command.Parameters["@deleted"].Value = (long)(Deleted ? 1 : 0);

            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Sorting by table name groups fast updates for the same table together.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate other)
        {
            return StringLogicalComparer.Compare(TableName, other.TableName);
        }
    }
}
