/*
 * Carries one surfactants row as public fields and writes it with INSERT OR REPLACE through the
 * shared command in a CommandWrapperSQLite. FastInsert2 prepares the three-parameter statement
 * only when ReuseCommand is false, and CompareTo orders by table name alone.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;


namespace CropRecordsClientDB
{
    public class Surfactant_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid SurfactantID = Guid.Empty;
        public bool Deleted;
        public String SurfactantName = "";

        public string TableName { get; set; } = "surfactants";

        /// <summary>
        /// Uses SurfactantID, so all objects for one surfactant report the same UniqueRowID.
        /// </summary>
        public Guid UniqueRowID { get { return SurfactantID; } }



        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite commandWrapper2 = (CommandWrapperSQLite)commandWrapper;

            var cmd = commandWrapper2.Cmd1;


            // With ReuseCommand true, Cmd1 must already hold this statement, because the values
            // below are bound by position.
            if (!ReuseCommand)
            {
                if (commandWrapper2.Cmd1 == null)
                {
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                else
                {
                    commandWrapper2.Cmd1.Dispose();
                    commandWrapper2.Cmd1 = commandWrapper2.Connection.CreateCommand();
                }
                cmd = commandWrapper2.Cmd1;
                cmd.Parameters.Clear();

                // A conflicting row is deleted and replaced, so the name column is overwritten
                // even when this object carries the empty default.
                String insertSQL = "INSERT OR REPLACE INTO surfactants (surfactantid,deleted,surfactantname) VALUES (@surfactantid,@deleted,@surfactantname);";
                cmd.CommandText = insertSQL;


                var parameter1 = cmd.CreateParameter();
                var parameter2 = cmd.CreateParameter();
                var parameter3 = cmd.CreateParameter();


                parameter1.ParameterName = "@surfactantid";
                parameter2.ParameterName = "@deleted";
                parameter3.ParameterName = "@surfactantname";

                cmd.Parameters.Add(parameter1);
                cmd.Parameters.Add(parameter2);
                cmd.Parameters.Add(parameter3);
            }


            // Positions follow the Add order: surfactantid, deleted, surfactantname.
            cmd.Parameters[0].Value = SurfactantID;
            Int64 intDeleted = Deleted ? 1 : 0;
            cmd.Parameters[1].Value = intDeleted;
            cmd.Parameters[2].Value = SurfactantName;

            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Rows of the same table compare equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            int result = 0;
            result = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return result;
        }


    }
}
