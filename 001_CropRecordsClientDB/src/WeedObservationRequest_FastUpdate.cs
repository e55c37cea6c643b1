/*
 * Holds one weedobservationrequests row for bulk writing through a shared SQLite command wrapper.
 * FastInsert2 either rebuilds the cached command and its six parameters or reuses the one already
 * built. It then binds this row's values by position and executes an INSERT OR REPLACE.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class WeedObservationRequest_FastUpdate : IBaseRow_FastUpdate
    {
        public string TableName { get; set; } = "weedobservationrequests";
        /// <summary>
        /// Row identity for the fast-update pipeline is the request ID.
        /// </summary>
        public Guid UniqueRowID { get { return WeedObservationRequestID; } }

        public Guid WeedObservationRequestID = Guid.Empty;
        public Guid FieldWorkOrderID = Guid.Empty;
        public string Notes = "";
        public string Description = "";
        public string WeedObservationRequestType = "";
        public Boolean Deleted = false;

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cmd = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand c = cmd.Cmd1;

            // With ReuseCommand true, Cmd1 must already hold this table's statement and parameters
            // from an earlier call with false. Otherwise the index-based assignments below fail or
            // target another statement.
            if (ReuseCommand == false)
            {
                // Any previous command is disposed before a new one is created, so Cmd1 holds only
                // one cached command.
                if (cmd.Cmd1 == null) { cmd.Cmd1 = cmd.Connection.CreateCommand(); }
                else { cmd.Cmd1.Dispose(); cmd.Cmd1 = cmd.Connection.CreateCommand(); }

                c = cmd.Cmd1;
                c.Parameters.Clear();

                // INSERT OR REPLACE overwrites an existing row with the same primary key, so the
                // same call serves new requests and requests already stored.
                String sql = "INSERT OR REPLACE INTO weedobservationrequests (weedobservationrequestid,fieldworkorderid,notes,description,weedobservationrequesttype,deleted) VALUES (@weedobservationrequestid,@fieldworkorderid,@notes,@description,@weedobservationrequesttype,@deleted);";
                c.CommandText = sql;

                SQLiteParameter p0WeedObservationRequestID = c.CreateParameter();
                SQLiteParameter p1FieldWorkOrderID = c.CreateParameter();
                SQLiteParameter p2Notes = c.CreateParameter();
                SQLiteParameter p3Description = c.CreateParameter();
                SQLiteParameter p4WeedObservationRequestType = c.CreateParameter();
                SQLiteParameter p5Deleted = c.CreateParameter();

                p0WeedObservationRequestID.ParameterName = "@weedobservationrequestid";
                p1FieldWorkOrderID.ParameterName = "@fieldworkorderid";
                p2Notes.ParameterName = "@notes";
                p3Description.ParameterName = "@description";
                p4WeedObservationRequestType.ParameterName = "@weedobservationrequesttype";
                p5Deleted.ParameterName = "@deleted";

                // The order of these adds fixes the indexes 0 to 5 used when binding values below.
                c.Parameters.Add(p0WeedObservationRequestID);
                c.Parameters.Add(p1FieldWorkOrderID);
                c.Parameters.Add(p2Notes);
                c.Parameters.Add(p3Description);
                c.Parameters.Add(p4WeedObservationRequestType);
                c.Parameters.Add(p5Deleted);
            }

            c.Parameters[0].Value = WeedObservationRequestID;
            c.Parameters[1].Value = FieldWorkOrderID;
            c.Parameters[2].Value = Notes;
            c.Parameters[3].Value = Description;
            c.Parameters[4].Value = WeedObservationRequestType;
            c.Parameters[5].Value = Deleted == true ? 1 : 0;

            c.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Orders rows by table name only, so sorting a mixed list groups rows of the same
            // table together; rows of one table compare equal.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }

}
