/*
 * Holds the column values of one plant stand report observation row and writes them in bulk
 * through a shared SQLite command, without going through a PlantStandReportObservation object.
 * FastInsert2 builds an INSERT OR REPLACE command on the wrapper's Cmd1 when asked to, then binds
 * this row's values by position and runs it, so many rows can share one command. CompareTo orders
 * instances by table name when they are sorted among other fast updates.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System;

namespace CropRecordsClientDB
{
    public class PlantStandReportObservation_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Written to the deleted column as 1 or 0.
        /// </summary>
        public bool Deleted;
        /// <summary>
        /// Key that identifies this row among fast updates: the observation ID.
        /// </summary>
        public Guid UniqueRowID { get{ return PlantStandReportObservationID;} }

        public Guid PlantStandReportObservationID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid PlantStandReportID = Guid.Empty;
        public Guid CropPlantingID = Guid.Empty;
        public Guid PlantStandObservationID = Guid.Empty;
        public string TableName { get; set; } = "plantstandreportobservations";

        /// <summary>
        /// With ReuseCommand false, this method rebuilds Cmd1 with the SQL and six parameters. With
        /// true, it only rebinds values, so Cmd1 must already hold this same command from an
        /// earlier call made with false; otherwise the cast command is null or has the wrong
        /// parameters.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            var cmd = commandWrapperSQLite.Cmd1;

            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one replaces it on the wrapper.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE lets the same row be written again: a row that conflicts on a
                // unique key is replaced instead of causing an error.
                string InsertCommand = "INSERT OR REPLACE INTO " +
                    "plantstandreportobservations " +
                    "(" +
                    "plantstandreportobservationid," +
                    "deleted," +
                    "fieldid," +
                    "plantstandreportid," +
                    "cropplantingid," +
                    "plantstandobservationid" +
                    ") " +
                    "VALUES " +
                    "(" +
                    "@plantstandreportobservationid," +
                    "@deleted," +
                    "@fieldid," +
                    "@plantstandreportid," +
                    "@cropplantingid," +
                    "@plantstandobservationid" +
                    ");";

                cmd.CommandText = InsertCommand;

                var param = cmd.CreateParameter();
                var param1 = cmd.CreateParameter();
                var param2 = cmd.CreateParameter();
                var param6 = cmd.CreateParameter();
                var param7 = cmd.CreateParameter();
                var param8 = cmd.CreateParameter();

                param.ParameterName = "@plantstandreportobservationid";
                param1.ParameterName = "@deleted";
                param2.ParameterName = "@fieldid";
                param6.ParameterName = "@plantstandreportid";
                param7.ParameterName = "@cropplantingid";
                param8.ParameterName = "@plantstandobservationid";

                // The order of these Add calls fixes the indexes used below: 0 row ID, 1 deleted,
                // 2 field, 3 report, 4 crop planting, 5 observation. The two blocks must stay in
                // step.
                cmd.Parameters.Add(param);
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);
                cmd.Parameters.Add(param6);
                cmd.Parameters.Add(param7);
                cmd.Parameters.Add(param8);
            }
            // Values are bound on every call, whether the command is reused or rebuilt.
            cmd.Parameters[0].Value = PlantStandReportObservationID;

            long templong = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = templong;

            cmd.Parameters[2].Value = FieldID;
            cmd.Parameters[3].Value = PlantStandReportID;
            cmd.Parameters[4].Value = CropPlantingID;
            cmd.Parameters[5].Value = PlantStandObservationID;
            cmd.ExecuteNonQuery();
        }
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Compares table names with StringLogicalComparer. Two instances compare equal unless
            // one of them has had its TableName changed from plantstandreportobservations.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
