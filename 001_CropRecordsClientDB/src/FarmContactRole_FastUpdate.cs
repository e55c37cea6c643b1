/*
 * Holds one farm contact role as plain fields and writes it with a single INSERT OR REPLACE
 * through a command shared by the caller's wrapper. FastInsert2 either builds that command and its
 * six parameters, or, when asked to reuse, only sets new values on the command the wrapper already
 * holds. CompareTo orders rows by table name alone, so sorting a mixed list keeps rows of one
 * table next to each other.
 */
using CropRecordsPCL.Models;
using System;
using CropRecordsClientDB;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;

namespace CropRecordsClientDB
{
    public class FarmContactRole_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
	{
public Guid FarmContactRoleID = Guid.Empty;
public Guid FarmContactID = Guid.Empty;
public string Role = "";
public string Cellular = "";
public string Email = "";
public bool Deleted = false;
        
        //for generic functions
        public Guid UniqueRowID { get { return FarmContactRoleID; } }
        public string TableName { get { return _TableName; } set { _TableName = value; } }
        private string _TableName = "farmcontactroles";


        /// <summary>
        /// When ReuseCommand is true, Cmd1 must already hold this INSERT with its six parameters
        /// added in the order below. Values are set by index 0 to 5, so a command built for another
        /// table would receive these values in the wrong slots.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper,bool ReuseCommand)
        {
            CommandWrapperSQLite CommandWrapper = (CommandWrapperSQLite)commandWrapper;

            SQLiteCommand cmd = CommandWrapper.Cmd1;
            if(ReuseCommand==false)
            {
                if (CommandWrapper.Cmd1 == null)
                {
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }
                else
                {
                    // Any previous command is disposed before it is replaced with a fresh one on
                    // the same connection.
                    CommandWrapper.Cmd1.Dispose();
                    CommandWrapper.Cmd1 = CommandWrapper.Connection.CreateCommand();
                }



                cmd = CommandWrapper.Cmd1;
                cmd.Parameters.Clear();

                // INSERT OR REPLACE overwrites a row that conflicts on a unique or primary key
                // instead of failing, so applying the same role twice leaves one row.
                string sql = "INSERT OR REPLACE INTO farmcontactroles (farmcontactroleid,farmcontactid,role,cellular,email,deleted) VALUES (@farmcontactroleid,@farmcontactid,@role,@cellular,@email,@deleted);";
                cmd.CommandText = sql;

                var param1 = cmd.CreateParameter();
	var param2 = cmd.CreateParameter();
	var param3 = cmd.CreateParameter();
	var param4 = cmd.CreateParameter();
	var param5 = cmd.CreateParameter();
	var param6 = cmd.CreateParameter();

                param1.ParameterName = "@farmcontactroleid";
	param2.ParameterName = "@farmcontactid";
	param3.ParameterName = "@role";
	param4.ParameterName = "@cellular";
	param5.ParameterName = "@email";
	param6.ParameterName = "@deleted";

                cmd.Parameters.Add(param1);
	cmd.Parameters.Add(param2);
	cmd.Parameters.Add(param3);
	cmd.Parameters.Add(param4);
	cmd.Parameters.Add(param5);
	cmd.Parameters.Add(param6);
            }

            // Each index matches the order the parameters were added: 0 is the role ID and 5 is
            // the deleted flag.
            cmd.Parameters[0].Value = FarmContactRoleID;
	cmd.Parameters[1].Value = FarmContactID;
	cmd.Parameters[2].Value = Role;
	cmd.Parameters[3].Value = Cellular;
	cmd.Parameters[4].Value = Email;

                // Stored as 1 or 0, the same encoding FarmContactRole uses.
                long tmp = (Deleted) ? 1 : 0;
                cmd.Parameters[5].Value = tmp;


            cmd.ExecuteNonQuery();

        }
        

        /// <summary>
        /// Only TableName is compared, so two rows of the same table compare equal whatever their
        /// IDs.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            var s = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return s;
        }
    }
}
