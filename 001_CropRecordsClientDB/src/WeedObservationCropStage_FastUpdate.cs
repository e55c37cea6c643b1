/*
 * Writes crop-stage rows in bulk through one SQLite command held in a CommandWrapperSQLite. A
 * caller fills the public fields and then calls FastInsert2. A call with ReuseCommand false builds
 * the INSERT OR REPLACE command with its seven parameters. Later calls with ReuseCommand true only
 * set values by position and execute it. CompareTo orders rows by table name, so sorting places
 * rows of the same table next to each other.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class WeedObservationCropStage_FastUpdate : IBaseRow_FastUpdate, System.IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Exposes WeedObservationCropStageID through the interface as the row key.
        /// </summary>
        public System.Guid UniqueRowID
        {
            get
            {
                return WeedObservationCropStageID;
            }
        }

        public string TableName { get; set; } = "weedobservationcropstages";
        /// <summary>
        /// Written as 1 or 0, matching the INTEGER deleted column.
        /// </summary>
        public bool Deleted;

        public System.Guid WeedObservationCropStageID = System.Guid.Empty;
        public System.Guid WeedObservationID = System.Guid.Empty;
        public string CropStage = "";
        public System.Guid CropPlantingVarietyID = System.Guid.Empty;
        public System.Guid CropVarietyID = System.Guid.Empty;
        public string CropVarietyName = "";

        /// <summary>
        /// commandWrapper must be a CommandWrapperSQLite with a usable Connection. With
        /// ReuseCommand true, Cmd1 must already hold this table's command from an earlier call with
        /// false, because values are then set by position only.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var commandWrapperSQLite = commandWrapper as CommandWrapperSQLite;

            var command = commandWrapperSQLite.Cmd1;
            if (!ReuseCommand)
            {
                if (commandWrapperSQLite.Cmd1 == null)
                {
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // Any existing command is disposed before it is replaced, so the wrapper keeps
                    // one live command in Cmd1.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                command = commandWrapperSQLite.Cmd1;
                command.Parameters.Clear();

                // INSERT OR REPLACE replaces an existing row that has the same primary key instead
                // of failing, so repeating a row's write leaves one row.
                string sql = "INSERT OR REPLACE INTO weedobservationcropstages (weedobservationcropstageid,deleted,weedobservationid,cropstage,cropplantingvarietyid,cropvarietyid,cropvarietyname) VALUES (@weedobservationcropstageid,@deleted,@weedobservationid,@cropstage,@cropplantingvarietyid,@cropvarietyid,@cropvarietyname);";
                command.CommandText = sql;

                SQLiteParameter P_weedobservationcropstageid = command.CreateParameter();
                SQLiteParameter P_deleted = command.CreateParameter();
                SQLiteParameter P_weedobservationid = command.CreateParameter();
                SQLiteParameter P_cropstage = command.CreateParameter();
                SQLiteParameter P_cropplantingvarietyid = command.CreateParameter();
                SQLiteParameter P_cropvarietyid = command.CreateParameter();
                SQLiteParameter P_cropvarietyname = command.CreateParameter();

                P_weedobservationcropstageid.ParameterName = "@weedobservationcropstageid";
                P_deleted.ParameterName = "@deleted";
                P_weedobservationid.ParameterName = "@weedobservationid";
                P_cropstage.ParameterName = "@cropstage";
                P_cropplantingvarietyid.ParameterName = "@cropplantingvarietyid";
                P_cropvarietyid.ParameterName = "@cropvarietyid";
                P_cropvarietyname.ParameterName = "@cropvarietyname";

                // The order of these Add calls fixes positions 0 to 6 used below; reordering them
                // would put values in the wrong columns.
                command.Parameters.Add(P_weedobservationcropstageid);
                command.Parameters.Add(P_deleted);
                command.Parameters.Add(P_weedobservationid);
                command.Parameters.Add(P_cropstage);
                command.Parameters.Add(P_cropplantingvarietyid);
                command.Parameters.Add(P_cropvarietyid);
                command.Parameters.Add(P_cropvarietyname);
            }

            command.Parameters[0].Value = WeedObservationCropStageID;
            var deletedInt = Deleted ? 1 : 0;
            command.Parameters[1].Value = deletedInt;
            command.Parameters[2].Value = WeedObservationID;
            command.Parameters[3].Value = this.CropStage;
            command.Parameters[4].Value = CropPlantingVarietyID;
            command.Parameters[5].Value = CropVarietyID;
            command.Parameters[6].Value = CropVarietyName;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Sorts by table name with a logical string comparison. Rows of the same table compare
        /// equal, so this method defines no order among them.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
