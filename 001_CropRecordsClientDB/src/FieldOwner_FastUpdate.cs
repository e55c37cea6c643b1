/*
 * Holds one field-owner row as plain fields and writes it with a single INSERT OR REPLACE
 * statement, so a batch can add new rows and overwrite existing ones with the same call. When told
 * not to reuse, FastInsert2 builds the statement and its six parameters on the wrapper's shared
 * Cmd1. Otherwise it only rebinds values on the command it finds there. CompareTo orders rows by
 * table name, so sorting a mixed list places rows of the same table next to each other.
 */
using CropRecordsPCL.Models;
using System;
using System.Data.Common;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class FieldOwner_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        public Guid UniqueRowID
        {
            get
            {

                return FieldOwnerID;
            }
        }

        /// <summary>
        /// TableName feeds CompareTo and revision building; the SQL below names fieldowners
        /// directly and does not read it.
        /// </summary>
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set { _TableName = value; }

        }


        public Guid FieldOwnerID = Guid.Empty;
        public Guid FieldID = Guid.Empty;
        public Guid CompanyID = Guid.Empty;

        public string OwnerName = "";

        public double Percentage;


        public bool Deleted;

        private string _TableName = "fieldowners";

        /// <summary>
        /// With ReuseCommand true, Cmd1 must already hold this statement with its parameters in the
        /// order created below. Values are bound by index, so a different statement would receive
        /// them in the wrong places.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException if the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite commandWrapperSQLite = ((CommandWrapperSQLite)commandWrapper);
            SQLiteCommand command1 = commandWrapperSQLite.Cmd1;
            if (!ReuseCommand)
            {

                if (commandWrapperSQLite.Cmd1 == null)
                {

                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before a fresh one takes its place on the
                    // wrapper.
                    commandWrapperSQLite.Cmd1.Dispose();
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }


                command1 = commandWrapperSQLite.Cmd1;

                command1.Parameters.Clear();



                string sqlquery = "INSERT OR REPLACE INTO fieldowners (fieldownerid,deleted,fieldid,companyid,ownername,percentage) VALUES " +
                       "(@fieldownerid,@deleted,@fieldid,@companyid,@ownername,@percentage);";


                command1.CommandText = sqlquery;



                SQLiteParameter param0 = command1.CreateParameter();
                SQLiteParameter param1 = command1.CreateParameter();
                SQLiteParameter param2 = command1.CreateParameter();
                SQLiteParameter param3 = command1.CreateParameter();
                SQLiteParameter param4 = command1.CreateParameter();
                SQLiteParameter param5 = command1.CreateParameter();


                param0.ParameterName = "@fieldownerid";
                param1.ParameterName = "@deleted";
                param2.ParameterName = "@fieldid";
                param3.ParameterName = "@companyid";
                param4.ParameterName = "@ownername";
                param5.ParameterName = "@percentage";

                command1.Parameters.Add(param0);
                command1.Parameters.Add(param1);
                command1.Parameters.Add(param2);
                command1.Parameters.Add(param3);
                command1.Parameters.Add(param4);
                command1.Parameters.Add(param5);
                
            }



            // Indexes 0 to 5 match param0 to param5 above: fieldownerid, deleted, fieldid,
            // companyid, ownername, percentage. For example, a deleted row binds 1 at index 1.
            command1.Parameters[0].Value = FieldOwnerID;
            long deleted = this.Deleted == true ? 1 : 0;
            command1.Parameters[1].Value = deleted;
            command1.Parameters[2].Value = FieldID;
            command1.Parameters[3].Value = CompanyID;
            command1.Parameters[4].Value = OwnerName;
            command1.Parameters[5].Value = Percentage;


            command1.ExecuteNonQuery();

        }

        /// <summary>
        /// Compares TableName only, using a logical string comparer, so two fieldowners rows
        /// compare equal whatever their IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {

            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }

    }
}
