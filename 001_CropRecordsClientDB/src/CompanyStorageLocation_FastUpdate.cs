/*
 * Carries one companystoragelocations row as public fields and writes it through a shared SQLite
 * command held in a CommandWrapperSQLite. When ReuseCommand is false, FastInsert2 builds an INSERT
 * OR REPLACE with five positional parameters. Otherwise it only rebinds values on the command
 * already in Cmd1. CompareTo orders rows by table name alone, so sorting groups rows of the same
 * table together.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public class CompanyStorageLocation_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// A fresh random Guid per instance, not tied to CompanyStorageLocationID, so two objects
        /// for the same row report different UniqueRowIDs.
        /// </summary>
        private Guid _UniqueRowID = Guid.NewGuid();

        public Guid CompanyStorageLocationID = Guid.Empty;
        public Guid StorageLocationID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;
        public Boolean Active;
        public Boolean Deleted;

        public Guid UniqueRowID
        {
            get
            {
                return _UniqueRowID;
            }
        }

        private string _TableName = "companystoragelocations";
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }




        /// <summary>
        /// The cast requires a CommandWrapperSQLite; any other ICommandWrapper throws
        /// InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;

            var cmd = commandWrapper2.Cmd1;


            // With ReuseCommand true, Cmd1 must already hold this exact statement with the same
            // parameter order, because values are bound by index below.
            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before a new one takes its place in the wrapper.
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                cmd = commandWrapper2.Cmd1;
                cmd.Parameters.Clear();

                // On a conflict with a unique key SQLite deletes the existing row and inserts this
                // one, so all five columns are replaced rather than merged.
                String insertSQL = "INSERT OR REPLACE INTO companystoragelocations (companystoragelocationid,deleted,storagelocationid,companyid,active) VALUES (@companystoragelocationid,@deleted,@storagelocationid,@companyid,@active);";
                cmd.CommandText = insertSQL;

                var parameter1 = cmd.CreateParameter();
                var parameter2 = cmd.CreateParameter();
                var parameter3 = cmd.CreateParameter();
                var parameter4 = cmd.CreateParameter();
                var parameter5 = cmd.CreateParameter();


                parameter1.ParameterName = "@companystoragelocationid";
                parameter2.ParameterName = "@deleted";
                parameter3.ParameterName = "@storagelocationid";
                parameter4.ParameterName = "@companyid";
                parameter5.ParameterName = "@active";

                cmd.Parameters.Add(parameter1);
                cmd.Parameters.Add(parameter2);
                cmd.Parameters.Add(parameter3);
                cmd.Parameters.Add(parameter4);
                cmd.Parameters.Add(parameter5);
            }


            // Indexes 0 to 4 follow the Add order above: id, deleted, storagelocationid,
            // companyid, active.
            cmd.Parameters[0].Value = CompanyStorageLocationID;
            Int64 intDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = intDeleted;
            cmd.Parameters[2].Value = StorageLocationID;
            cmd.Parameters[3].Value = CompanyID;
            Int64 intActive = Active ? 1 : 0;
            cmd.Parameters[4].Value = intActive;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Compares only TableName through StringLogicalComparer, so rows of one table compare
        /// equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int result = 0;
            result = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return result;
        }
    }
}
